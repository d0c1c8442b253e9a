/*
 * Plays a short intro sequence chained through DOTween completion callbacks. The white overlay is
 * made opaque and fades out, then the background and title slide to local x 0, then the overlay
 * fades back in and the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Scene;
using DG.Tweening;


namespace Game.Main.Gacha
{
public class GachaAnima : MonoBehaviour {
		public Image bg;
        public Image title;
        public Image whiteBg;

        void Start () {
            // Alpha is forced to 1 so the fade on the next line always starts fully opaque,
            // whatever the prefab holds.
            whiteBg.color = new Color(whiteBg.color.r, whiteBg.color.g, whiteBg.color.b, 1f);

            whiteBg.DOColor(new Color(whiteBg.color.r, whiteBg.color.g, whiteBg.color.b, 0f), 0.5f).SetDelay(0.2f).OnComplete(TitleMove);
        }

        void TitleMove(){
            bg.GetComponent<Transform>().DOLocalMoveX(0f,0.1f,false).SetEase(Ease.Linear);
            // Only the title tween continues the chain. The background's 0.1 s slide finishes as
            // the title's 0.1 s delay ends.
            title.GetComponent<Transform>().DOLocalMoveX(0f,0.2f,false).SetEase(Ease.InOutBack).SetDelay(0.1f).OnComplete(WhiteBgFade);
        }

        void WhiteBgFade(){
            whiteBg.DOColor(new Color(whiteBg.color.r, whiteBg.color.g, whiteBg.color.b, 1f), 0.5f).SetDelay(0.7f).OnComplete(DestroyGameObject);
        }

        void DestroyGameObject(){
            Destroy(this.gameObject);
        }
}
}
