/*
 * Fades in the start screen. Awake makes the title and tap-start images fully transparent.
 * ShowImage, run as a coroutine, waits 0.8 s and fades the title in over 1.5 s, and its completion
 * chains a 0.5 s fade of the tap-start image. When that fade ends, the white backing stops
 * blocking raycasts so taps reach the controls beneath. Start fills in the version label.
 */
using DG.Tweening;
using Game.Common.Language;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace Game.StartSplash
{
    public class StartTop : MonoBehaviour
    {
        //挡板
        public Image whiteBg;
        //游戏标题
        public Image titleImage;
        //tap start 图片
        public Image tapstartImage;
        //版本号
        public Text versionText;

        /// <summary>
        /// Only alpha is changed; each image keeps its RGB, so the later DOColor tweens fade in to
        /// the same color.
        /// </summary>
        void Awake()
        {
            //初始化GameTitle透明度
            titleImage.color = new Color(titleImage.color.r, titleImage.color.g, titleImage.color.b, 0);
            //初始化TapStart透明度
            tapstartImage.color = new Color(tapstartImage.color.r, tapstartImage.color.g, tapstartImage.color.b, 0);
        }

        /// <summary>
        /// The version string is inserted into the LanguageJP.VERSION_TEXT format; string.Concat
        /// around a single string returns it unchanged.
        /// </summary>
        void Start()
        {
            //版本号文本
            versionText.text = string.Concat(string.Format(LanguageJP.VERSION_TEXT, "1.0.5"));
        }
        /// <summary>
        /// 游戏标题出现
        /// </summary>
        public IEnumerator ShowImage()
        {
            // With the chained tweens, the screen becomes tappable about 0.8 + 1.5 + 0.5 = 2.8
            // seconds after the coroutine starts.
            yield return new WaitForSeconds(0.8f);
            titleImage.DOColor(new Color(titleImage.color.r, titleImage.color.g, titleImage.color.b, 1), 1.5f)
                .OnComplete(ShowTitleImage);
        }
        /// <summary>
        /// TapStart出現
        /// </summary>
        private void ShowTitleImage()
        {
            tapstartImage.DOColor(new Color(tapstartImage.color.r, tapstartImage.color.g, tapstartImage.color.b, 1), 0.5f)
                  .OnComplete(CanClick);
        }
        /// <summary>
        /// 启动可以点击
        /// </summary>
        private void CanClick()
        {
            // Requires a CanvasGroup on whiteBg; turning off blocksRaycasts lets input pass
            // through the backing once both fades are done.
            whiteBg.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
}
