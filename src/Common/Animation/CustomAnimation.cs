/*
 * Base tween component holding a target rect, duration, snapping flag and start and end positions;
 * its start and stop hooks do nothing unless a subclass overrides them.
 */
using UnityEngine;

namespace Game.Common.Animation
{
    public class CustomAnimation : MonoBehaviour
    {

        public RectTransform obj;
        public float duration = 1.0f;
        public bool isSnapping = true;
        public Vector2 startPosition = Vector2.zero;
        public Vector2 endPosition = Vector2.one;

        public virtual void StartAnimation () {
        }

        public virtual void StopAnimation () {
        }
    }
}
