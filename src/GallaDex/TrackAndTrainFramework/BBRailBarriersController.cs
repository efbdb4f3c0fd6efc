/*
 * Lowers both crossing barriers on request and raises them again after a delay; barrierState
 * records which way they last moved.
 */
using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{
    //  The script drives the rail barrier
    public class BBRailBarriersController : MonoBehaviour
    {



        public enum BarrierState
        {
            isUp,
            isDown,
        }
        public BarrierState barrierState;


        public Animator barrierAnim_1;
        public Animator barrierAnim_2;

        /// <summary>
        /// Both barriers use the same trigger names, so each pair of hashes holds equal values.
        /// </summary>
        int goUp_1_Hash = Animator.StringToHash("goUp");
        int goDown_1_Hash = Animator.StringToHash("goDown");

        int goUp_2_Hash = Animator.StringToHash("goUp");
        int goDown_2_Hash = Animator.StringToHash("goDown");


        /// <summary>
        /// Raises the barriers only from isDown, so extra scheduled calls do nothing.
        /// </summary>
        void upBarrier()
        {
            if (barrierState == BarrierState.isDown)
            {
                barrierAnim_1.SetTrigger(goUp_1_Hash);
                barrierAnim_2.SetTrigger(goUp_2_Hash);
                barrierState = BarrierState.isUp;
            }
        }

        /// <summary>
        /// Schedules the raise after 5 seconds with a wagon or 3 without; calling again first adds
        /// another pending raise.
        /// </summary>
        public void animateBarrier(bool hasWagon)
        {
            barrierAnim_1.SetTrigger(goDown_1_Hash);
            barrierAnim_2.SetTrigger(goDown_2_Hash);
            barrierState = BarrierState.isDown;
            if (hasWagon)
            {
                Invoke("upBarrier", 5.0f);
            }
            else
            {
                Invoke("upBarrier", 3.0f);
            }

        }


    }
}
