/*
 * Bobs the tutorial arrow image between an anchored position 35 units up and the origin, in an
 * endless DOTween loop started from Start.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


namespace Game.Tutorial
{
    /// <summary>
    /// チュートリアル動画の矢印
    /// </summary>
    public class TutorialArrow : MonoBehaviour {

        public Image arrowImage;
        
        //アンカー位置
        private Vector3 anchorFromPos = new Vector3(0, 35, 0);
        private Vector3 anchorToPos = Vector3.zero;

        //移動時間
        private float duringTime = 0.5f;
        private float duringTime2 = 0.3f;

        void Start () {
            Play();
       	}
        
        /// <summary>
        /// アニメーション切り替えタイマー
        /// </summary>
        private void Play()
        {
            // One cycle waits 0.3 s, drops in 0.5 s with an overshooting OutBack ease, waits 0.45
            // s (0.3 × 1.5), then rises back in 0.5 s before Play runs again, so a full cycle
            // lasts 1.75 s.
            arrowImage.GetComponent<RectTransform>().DOAnchorPos(anchorToPos, duringTime).SetDelay(duringTime2).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    arrowImage.GetComponent<RectTransform>().DOAnchorPos(anchorFromPos, duringTime).
                        SetDelay(duringTime2 * 1.5f).OnComplete(Play);
                });
        }
    }
}
