/*
 * Plays the fever banner entrance. Awake makes the image nearly transparent at five times its
 * size. Start then fades it in over 0.5 s, waits 0.7 s and scales it to normal size with an
 * OutBack ease over 0.8 s before handing off to ImageLeave.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Live
{
    public partial class FeverAnima : MonoBehaviour
    {
        public Image feverImage;

        private void Awake()
        {
            feverImage.color = new Color(feverImage.color.r, feverImage.color.g, feverImage.color.b, 0.01f);
            feverImage.transform.localScale = new Vector3(5, 5, 5);
        }

        private IEnumerator Start()
        {
            feverImage.GetComponent<Image>().DOFade(1, 0.5f);
            yield return new WaitForSeconds(0.7f);

            ShowSlow();
        }

        private void ShowSlow()
        {
            feverImage.transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutBack).OnComplete(()=> ImageLeave());
        }

        /// <summary>
        /// 销毁该对象
        /// </summary>
        private void DestroyGameObject()
        {
            Destroy(gameObject);
        }
    }
}
