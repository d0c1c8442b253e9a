/*
 * Success dialog shown after a serial code is accepted. Start wires its two buttons and fills the
 * fixed title and message. Each button plays a tap sound and destroys the dialog, and the present
 * button first opens the present box page.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Scene;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Sound;

namespace Game.Main.Menu 
{
    /// <summary>
    /// 引き継ぎ成功画面
    /// </summary>
    public class BeforeLoginSuccessDlg : MonoBehaviour {
        public Text title;
        public Text mainText;
        public Button gotoPresentBtn;
        public Button closeBtn;

        void Start() {
            gotoPresentBtn.onClick.AddListener(GotoPresentBtnClickHandler);
            closeBtn.onClick.AddListener(CloseBtnClickHandler);

            SetStaticText();
        }

        private void SetStaticText() {
            title.text = LanguageJP.MENU_BEFORELOGIN_CHECKNUM_SUCCESS_TITLE;
            mainText.text = LanguageJP.MENU_BEFORELOGIN_CHECKNUM_SUCCESS_MAINTEXT;
        }

        private void GotoPresentBtnClickHandler() {
            SoundControll.getInstance().CreateSound("tap", "sound");
         
            //プレゼントBOXへ遷移
            StackViewFactory.Create("Game/Main/Present/Prefab/PresentBoxTemp", SceneConstant.sceneContainer.pageContainer, true);
            // The present box view is created under the page container first, and then the dialog
            // removes itself.
            Destroy(this.gameObject);
       
        }

        private void CloseBtnClickHandler() {
            SoundControll.getInstance().CreateSound("tap", "sound");
            Destroy(this.gameObject);
        }
    }
}
