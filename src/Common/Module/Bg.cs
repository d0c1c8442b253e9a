/*
 * Loops a star image across the background with DOTween and lets callers fade the whole background
 * through its CanvasGroup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Common.Module
{
    public class Bg : MonoBehaviour
    {
        const float DURATION = 20f;
        const int Xpos = 1180, Ypos = 650;
        public Image star;
        public CanvasGroup canvasGroup;

        void Start()
        {
            Move();
        }

        /// <summary>
        /// Puts the star back at (0,0) before restarting, so each 20-second linear pass runs from
        /// (0,0) to (1180,650) and then starts over.
        /// </summary>
        void OnCompleteHandler()
        {
            star.rectTransform.anchoredPosition = Vector2.zero;
            Move();
        }

        void Move()
        {
            // The true argument snaps the tweened position to whole numbers.
            star.rectTransform.DOAnchorPos(new Vector2(Xpos, Ypos), DURATION, true).SetEase(Ease.Linear)
                .OnComplete(OnCompleteHandler);
        }

        public void Fade(float alpha, float duration)
        {
            canvasGroup.DOFade(alpha, duration);
        }
    }
}
