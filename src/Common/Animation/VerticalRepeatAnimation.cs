/*
 * Starts an endless local Y tween on the target rect as soon as the component starts, using only
 * endPosition.y.
 */
using UnityEngine;
using DG.Tweening;

namespace Game.Common.Animation
{
    public class VerticalRepeatAnimation : CustomAnimation
    {

        // Use this for initialization
        void Start()
        {
            StartAnimation();
        }

        public override void StartAnimation()
        {
            // With -1 loops and Incremental type, each cycle adds the same Y offset again, so the
            // rect keeps drifting instead of returning.
            obj.DOLocalMoveY(endPosition.y, duration, isSnapping)
                .SetLoops (-1, LoopType.Incremental);
        }
    }
}
