/*
 * Plays a one-shot banner animation and then destroys its own GameObject. A horizontal bar
 * stretches open, the mission image pops in, and both squash down. Each stage starts from the
 * previous tween's OnComplete, so the steps run strictly in order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

namespace Game.Main.StoryPage
{
    public class MissionClearAnima : MonoBehaviour
    {
        public Image horizontalImage;
        public Image missionImage;
        
        private void Awake()
        {
            // Starting scales are set in Awake, before Start's first tween, so neither image shows
            // at full size.
            this.horizontalImage.transform.localScale = new Vector3(1, 0.3f, 1);
            this.missionImage.transform.localScale = Vector3.zero;
        }
        
        private IEnumerator Start()
        {
            this.horizontalImage.transform.DOScaleY(1, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack).OnComplete(this.ShowMissionImage);
            yield break;
        }
        
        private void ShowMissionImage()
        {
            this.missionImage.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.1f).SetEase(Ease.InBack).OnComplete(this.HideHorizontalImage);
        }
        
        private void HideHorizontalImage()
        {
            // Only this tween's completion destroys the object; the mission image's shrink uses
            // the same delay and duration, so both finish together.
            this.horizontalImage.transform.DOScaleY(0.2f, 0.3f).SetDelay(0.5f).OnComplete(this.DestroyGameObject);
            this.missionImage.transform.DOScaleY(0.2f, 0.3f).SetDelay(0.5f);
        }
        
        private void DestroyGameObject()
        {
            Object.Destroy(base.gameObject);
        }
    }
}
