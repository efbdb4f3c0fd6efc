/*
 * Component holding a tile prefab reference and a flag that starts true.
 */
using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{
    public class GallaDexUtil : MonoBehaviour
    {

        public GameObject tilePrefab;
        public bool isEmty = true;



    }
}
