/*
 * Runs a name-change dialog: SetData fills the two input fields and remembers the original first
 * and last names, and the confirm button checks the edited values before handing them to a
 * BELStatusChangeNameLogic component added to this same object. Checks stop at the first failure:
 * either trimmed part longer than 5 characters, then the joined trimmed name matching the NG word
 * list. Each failure hides the dialog and shows a popup whose OK button shows it again. If nothing
 * was edited the dialog just closes; otherwise ChangeNameFinished runs when the logic reports
 * back, refreshing the header name and refreshData on success and destroying the dialog in either
 * case.
 */
namespace Game.Main.Status
{
    using Common.Api.BusinessEntities;
    using Common.Assetbundle;
    using Common.Delegate;
    using Common.Language;
    using Common.Popup;
    using Common.Scene;
    using Common.Sound;
    using DG.Tweening;
    using Game.Main.StoryPage;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using GlobalData = Game.Common.GlobalData;

    public class ChangeNameDlg : MonoBehaviour
    {
        /// <summary>
        /// Values from SetData, compared against the inputs so no request is sent when nothing was
        /// edited.
        /// </summary>
        private string firstName = string.Empty;
        private string lastName = string.Empty;
        public delegate void RefreshDataDelegate();
        public InputField firstNameInp;

        public InputField lastNameInp;

        public Button changeConfirmBtn;

        public Button closeBtn;

        /// <summary>
        /// Optional callback set by the opener; invoked only after a successful change.
        /// </summary>
        public RefreshDataDelegate refreshData;

        private void Start()
        {
            this.changeConfirmBtn.onClick.AddListener(this.ChangeConfirmBtnClickHandler);
            this.closeBtn.onClick.AddListener(this.CloseBtnClickHandler);
        }

        public void SetData(string first, string last)
        {
            this.firstName = first;
            this.lastName = last;
            this.firstNameInp.text = this.firstName;
            this.lastNameInp.text = this.lastName;
        }

        private void ChangeConfirmBtnClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            // The trimmed halves are joined with no separator, so the NG word check sees text
            // spanning both fields as one string, e.g. "ab" and "cd" are tested as "abcd".
            string text = this.firstNameInp.text.Trim() + this.lastNameInp.text.Trim();
            if (this.firstNameInp.text.Trim().Length > 5 || this.lastNameInp.text.Trim().Length > 5)
            {
                this.ShowErrorPopup(LanguageJP.NAMEENTRY_NAME_OVERLENGTH_TITLE, LanguageJP.NAMEENTRY_NAME_OVERLENGTH_CONTENT);
                return;
            }

            if (Game.Util.NgWordUtil.IsTextNg(text, GlobalData.MasterData.ngWordClientHb) == true)
            {
                this.ShowErrorPopup(LanguageJP.NG_WORD_ERROR_TITLE, LanguageJP.NG_WORD_ERROR_CONTENT);
                return;
            }

            // Compares the raw field text, not the trimmed text, with the values passed to
            // SetData.
            if (this.firstName == this.firstNameInp.text && this.lastName == this.lastNameInp.text)
            {
                Destroy(this.gameObject);
                return;
            }

            // Names and callback are assigned before launch is set, so the component has them once
            // launched.
            BELStatusChangeNameLogic logic = this.gameObject.AddComponent<BELStatusChangeNameLogic>();
            logic.firstName = this.firstNameInp.text;
            logic.lastName = this.lastNameInp.text;
            logic.functionDel = ChangeNameFinished;
            logic.launch = true;
        }

        public void ChangeNameFinished(bool succeed, object obj)
        {
            if (succeed == true)
            {
                SceneConstant.sceneContainer.header.SetAndRefreshPlayerName();
                if (this.refreshData != null)
                {
                    this.refreshData.Invoke();
                }
            }
            Destroy(this.gameObject);
        }

        private void CloseBtnClickHandler()
        {
            SoundControll.getInstance().CreateSound("cancel", "sound");
            Destroy(this.gameObject);
        }

        private void ShowErrorPopup(string title, string errorContent)
        {
            // Hidden rather than destroyed so the typed text survives; ErrorPopupConfirm activates
            // it again.
            this.gameObject.SetActive(false);
            string titlePopup = title;
            string text = errorContent;
            List<ConfirmButton> list = new List<ConfirmButton>();
            list.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, new DelegateConstant.VoidDelegate(this.ErrorPopupConfirm), true, true));
            GameObject gameObject = PopupDlgController.Popup(titlePopup, text, list, false);
            ConfirmDlg component = gameObject.GetComponent<ConfirmDlg>();
            component.CloseBtn.gameObject.SetActive(true);
        }

        private void ErrorPopupConfirm()
        {
            this.gameObject.SetActive(true);
        }

        private void OnDestroy()
        {
            this.changeConfirmBtn.onClick.RemoveListener(this.ChangeConfirmBtnClickHandler);
            this.closeBtn.onClick.RemoveListener(this.CloseBtnClickHandler);
        }
    }
}
