/*
 * Asset that stores saved track layouts in five arrays, one per road type. Each entry holds data
 * lines, a name, raw bytes and play settings.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GallaDex.TrackAndTrainFramework
{
    [System.Serializable]
    public class BBTracksContainerScriptable : ScriptableObject
    {

        [System.Serializable]
        public class TracksDataContainer
        {
            public List<string> TracksData;
            public string trackname;
            /// <summary>
            /// Hidden in the Inspector but still serialized with the asset.
            /// </summary>
            [HideInInspector]
            public byte[] bytes;
            public CreatedRoadsAPI.TrackTypeAPI trackType;
            public int activeTrackToPlay;
            public int carStartingPositionIndex;
        }

        public TracksDataContainer[] tracksDataListTypeKart;
        public TracksDataContainer[] tracksDataListTyperace;
        public TracksDataContainer[] tracksDataListTypeHQRRoad;
        public TracksDataContainer[] tracksDataListTypeSimple;
        public TracksDataContainer[] tracksDataListTypeRoadAndRail;
    }

}
