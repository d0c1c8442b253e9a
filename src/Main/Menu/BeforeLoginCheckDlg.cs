/*
 * Dialog that takes a serial code, enables its check button once the trimmed input reaches 10
 * characters, and sends the code through a BELSerialCodeReceiveLogic component added to its own
 * GameObject. Input changes only record the text and raise a flag, and Update applies the button
 * state on a later frame and then clears the flag. When the request returns, the receive_status in
 * the response picks a success dialog or one of several failure popups. The dialog destroys itself
 * whatever the outcome.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Api.BusinessEntities;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common.Api.Model;

using Game.Common.Popup;
using System.Collections.Generic;
using Game.Common.Language;
using Game.Common.Sound;

namespace Game.Main.Menu 
{
    /// <summary>
    /// シリアルコード確認画面
    /// </summary>
    public class BeforeLoginCheckDlg : MonoBehaviour {
        public InputField numValue;
        public Button checkNumBtn;
        /// <summary>
        /// Overlay that Update always sets to the opposite of checkNumBtn.enabled, so it shows
        /// while the button is disabled.
        /// </summary>
        public GameObject checkBtnNotActive;
        public Button closeBtn;

        /// <summary>
        /// Set by NumValueChangeCheck and cleared by Update after one pass, so the button state is
        /// recomputed once per change rather than on every frame.
        /// </summary>
        private bool isChange = false;
        /// <summary>
        /// Last text reported by the input field; this value, not numValue.text, is what gets sent.
        /// </summary>
        private string checkValue = string.Empty;

        void Start() {
            numValue.onValueChange.AddListener(NumValueChangeCheck);
            checkNumBtn.onClick.AddListener(CheckNumBtnClickHandler);
            closeBtn.onClick.AddListener(CloseBtnClickHandler);
        }

        //check serial code
        private void NumValueChangeCheck(string value) {
            checkValue = value;
            isChange = true;
        }

        void Update() {
            if (isChange) {
                // Counts characters after Trim: "  ABCDE12345 " trims to 10 characters and enables
                // the button, while 9 characters disable it.
                if (checkValue.Trim().Length >= 10) {
                    // Disabling the Button component keeps it from raising onClick while the input
                    // is too short.
                    checkNumBtn.enabled = true;
                    checkBtnNotActive.SetActive(false);
                } else {
                    checkNumBtn.enabled = false;
                    checkBtnNotActive.SetActive(true);
                }

                isChange = false;
            }    
        }

        //click checkbtn
        private void CheckNumBtnClickHandler() {
            SoundControll.getInstance().CreateSound("tap", "sound");
            // This guard reads the field's current text, but the code that is sent is the trimmed
            // checkValue from the last change event.
            if (numValue.text.Trim().Length > 0) {
                // The request logic lives as a component on this dialog's GameObject. The code and
                // SendCheckNumFinish as callback are assigned before launch is set.
                BELSerialCodeReceiveLogic logic = this.gameObject.AddComponent<BELSerialCodeReceiveLogic>();
                logic.serialCode = checkValue.Trim();
                logic.functionDel = new BELGeneralAPILogic.FunctionDel(this.SendCheckNumFinish);

                logic.launch = true;
            }
        }

        //check serial code success
        private void SendCheckNumFinish(bool succeed, object obj) {
            // When succeed is false no popup is shown here, and the dialog simply closes.
            if (succeed)
            {
                BELResponse response = obj as BELResponse;
                // Status 1 opens BeforeLoginSuccessDlg under the UI container. Statuses 2 to 5
                // each show the same failure title with a different message and one OK button. Any
                // other value shows nothing.
                switch (response.API_INFO.receive_status)
                {
                    //正常に処理できた場合
                    case 1:
                        GameObject successDlg = GameObjectFactory.Create("Game/Main/Menu/Prefab/BeforeLoginSuccessDlg", SceneConstant.UIContainer.transform);
                        break;
                    //番号誤り	
                    case 2:
                        string title1 = LanguageJP.MENU_BEFORELOGIN_CHECKNUM_FAIL_TITLE;
                        string mainText1 = LanguageJP.MENU_BEFORELOGIN_CHECKNUM_FAIL_MAINTEXT_FAIL;
                        List<ConfirmButton> list1 = new List<ConfirmButton>();
                        list1.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
                        PopupDlgController.Popup(title1, mainText1, list1, false);
                        break;
                    //期限切れ
                    case 3:
                        string title2 = LanguageJP.MENU_BEFORELOGIN_CHECKNUM_FAIL_TITLE;
                        string mainText2 = LanguageJP.MENU_BEFORELOGIN_CHECKNUM_FAIL_MAINTEXT_TIMEOUT;
                        List<ConfirmButton> list2 = new List<ConfirmButton>();
                        list2.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
                        PopupDlgController.Popup(title2, mainText2, list2, false);
                        break;
                    //受け取り済み
                    case 4:
                        string title3 = LanguageJP.MENU_BEFORELOGIN_CHECKNUM_FAIL_TITLE;
                        string mainText3 = LanguageJP.MENU_BEFORELOGIN_CHECKNUM_FAIL_MAINTEXT_RECEIVED;
                        List<ConfirmButton> list3 = new List<ConfirmButton>();
                        list3.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
                        PopupDlgController.Popup(title3, mainText3, list3, false);
                        break;
                    //多く繰り返して誤った場合
                    case 5:
                        string title4 = LanguageJP.MENU_BEFORELOGIN_CHECKNUM_FAIL_TITLE;
                        string mainText4 = LanguageJP.MENU_BEFORELOGIN_CHECKNUM_FAIL_REPEAT_RECEIVED;
                        List<ConfirmButton> list4 = new List<ConfirmButton>();
                        list4.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
                        PopupDlgController.Popup(title4, mainText4, list4, false);
                        break;
                    default:
                        break;
                }

            }
            
           
            // Runs for every outcome, including failure and unknown statuses, so the input dialog
            // closes once a reply arrives.
            Destroy(this.gameObject);
        }

        private void CloseBtnClickHandler() {
            SoundControll.getInstance().CreateSound("cancel", "sound");
            Destroy(this.gameObject);
        }


        void OnDestroy() {
            checkNumBtn.onClick.RemoveListener(CheckNumBtnClickHandler);
            closeBtn.onClick.RemoveListener(CloseBtnClickHandler);
        }
    }
}
