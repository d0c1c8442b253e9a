/*
 * A confirm popup. Cancel closes it, and OK opens a second confirm dialog. That dialog's Yes
 * button closes this popup and, when isClose is set, calls CompleteHandler.
 */
using System.Collections.Generic;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Album
{
    public class JacketSpreadPopup : MonoBehaviour {
        public delegate void CompleteDelegate();

        public Button CancelBtn;
        public Button OkBtn;
        /// <summary>
        /// Invoked only from PurchaseCompleteHandler, and only when isClose is true.
        /// </summary>
        public CompleteDelegate CompleteHandler;
        public bool isClose = false;
        void Start()
        {
            CancelBtn.onClick.AddListener(CancelBtnOnClickHandler);
            OkBtn.onClick.AddListener(OkBtnOnClickHandler);            
        }

        private void CancelBtnOnClickHandler()
        {
            Destroy(this.gameObject);
        }

        private void OkBtnOnClickHandler()
        {
            string title = LanguageJP.PURCHASE_CONFIRM_DLG_TITLE;
            string description = LanguageJP.PURCHASE_CONFIRM_DLG;

			// HOUCH带解除的内容
			GameObject dlgGameObject = PopupDlgController.Popup(title, description, new List<ConfirmButton> { 
				new ConfirmButton(ConfirmButtonType.YesBtn, Game.Common.Language.LanguageJP.SHOP, PurchaseCompleteHandler),
				new ConfirmButton(ConfirmButtonType.NoBtn, Game.Common.Language.LanguageJP.NO_BTN)
			}, false);
			ConfirmDlg dlg = dlgGameObject.GetComponent<ConfirmDlg>();
			// Turns off the second dialog's own background image.
			dlg.bg.enabled = false;
        }

        private void PurchaseCompleteHandler()
        {
            // Destroy takes effect at the end of the frame, so the handler call below still runs
            // from this popup.
            Destroy(this.gameObject);
            if(isClose)this.CompleteHandler();
        }

        private void OnDestory()
        {
            CancelBtn.onClick.RemoveListener(CancelBtnOnClickHandler);
        }
    }
}
