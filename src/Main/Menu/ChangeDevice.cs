/*
 * Device-change menu page with two flows. The migrate flow opens a popup holding a
 * ChangeDeviceMigrate form, validates its code and password on confirm, and sends them through a
 * BELDeviceMigrationLogic component; a successful reply offers to restart the application. The
 * password flow reads has_pw from the player data, may show an agreement popup first, and then
 * opens a ChangeDevicePopup whose entry is sent through BELUpdatePasswdLogic. hasPw and btnText
 * are stored by PasswdClicked and read by later callbacks, so that method must run before them.
 */
using System.Collections.Generic;
using Game.Common.Api.BusinessEntities;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.View;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Menu
{
	public class ChangeDevice : MonoBehaviour
	{
		public Button oldBtn;
		public Button changePasswd;
		public Button backBtn;

		/// <summary>
		/// Password popup opened by PasswordConfirmCallBack and read by DevicePasswdUpdate.
		/// </summary>
		private ChangeDevicePopup updatePasswdPopup;
		/// <summary>
		/// Form inside the migrate popup, captured when OldMigrateBtnClicked opens it and read when
		/// its Yes button is pressed.
		/// </summary>
		private ChangeDeviceMigrate changeDeviceMigrate;

		private string btnText;
		/// <summary>
		/// True when the player's has_pw is non-zero. It decides both the popup path and the
		/// success message.
		/// </summary>
		private bool hasPw;

		private void Start()
		{
			oldBtn.onClick.AddListener(OldMigrateBtnClicked);
			changePasswd.onClick.AddListener(PasswdClicked);
			backBtn.onClick.AddListener(Back);

			TextSetting();
		}

		private void TextSetting()
		{
			oldBtn.GetComponentInChildren<Text>().text = LanguageJP.MENU_CHANGE_DEVICE_OLD_BTN;
			changePasswd.GetComponentInChildren<Text>().text = LanguageJP.MENU_CHANGE_DEVICE_CONFIRM_BTN;
		}

		private void OldMigrateBtnClicked()
		{
			string title = LanguageJP.MENU_CHANGE_DEVICE_CONFIRM_TITLE;
			string url = "Game/Main/Menu/Prefab/ChangeDeviceMigrate";
			GameObject dialog;
			List<ConfirmButton> buttonList = new List<ConfirmButton>();
			buttonList.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.MENU_CHANGE_DEVICE_POP_BTN21, MigratePopupConfirm));
			buttonList.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, null));
			// The url is passed with true here, and the returned dialog is then searched for the
			// ChangeDeviceMigrate form it contains.
			dialog = PopupDlgController.Popup(title, url, buttonList, true);
			changeDeviceMigrate = dialog.GetComponentInChildren<ChangeDeviceMigrate>();
		}

		/// <summary>
		/// <para>入力された移行コードとパスワードを検査し、移行APIを実行する。</para>
		/// <para>パスワードを設定していない場合、確認ボタンを無効にする。</para>
		/// </summary>
		private void MigratePopupConfirm()
		{
			// Local value read fresh from player data; it does not update the hasPw field.
			bool hasPw = PlayerDataGetter.GetPlayer().has_pw == 0 ? false : true;

			if (!hasPw)
			{
				// Located by its full hierarchy path under UIContainer, so renaming any object
				// along that path makes Find return null.
				GameObject btn = GameObject.Find("UIContainer/ConfirmDlg/Container/Bottom/YesBtn");
				btn.GetComponent<Button>().enabled = false;
			}

			// InputValid requires a 9-character code, a 6 to 12 character password, non-blank
			// values and a code that parses as an int.
			bool valid = changeDeviceMigrate.InputValid();

			if (!valid)
			{
				Debug.Log("input not valid");
				string title = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_FAILURE_TITLE;
				string content = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_FAILURE_CONTENT;
				List<ConfirmButton> list = new List<ConfirmButton>();
				list.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
				PopupDlgController.Popup(title, content, list, false);
			}
			else
			{
				// The migration request component is added to this page's GameObject with the
				// parsed code, the Base64 password and MigrateCallBack as callback.
				BELDeviceMigrationLogic logic = this.gameObject.AddComponent<BELDeviceMigrationLogic>();
				// int.Parse runs only after InputValid has passed, which also checks that the
				// code is a number.
				logic.migration_code = int.Parse(changeDeviceMigrate.GetMigrateCode());
				logic.password = changeDeviceMigrate.GetPasswd();
				logic.functionDel = new BELGeneralAPILogic.FunctionDel(this.MigrateCallBack);
				logic.launch = true;
			}
		}

		private void MigrateCallBack(bool success, object obj)
		{
			if (success)
			{
				string title = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_SUCCESS_TITLE;
				string content = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_SUCCESS_CONTENT;
				List<ConfirmButton> list = new List<ConfirmButton>();
				// The restart through SceneConstant.gameStartup happens when the user presses OK
				// on this message.
				list.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, RestartApplication));
				PopupDlgController.Popup(title, content, list, false);
			}
			else
			{
				// Same failure texts as the invalid-input case in MigratePopupConfirm.
				string title = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_FAILURE_TITLE;
				string content = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_FAILURE_CONTENT;
				List<ConfirmButton> list = new List<ConfirmButton>();
				list.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
				PopupDlgController.Popup(title, content, list, false);
			}
		}

		private void RestartApplication()
		{
			SceneConstant.gameStartup.Restart();
		}

		private void PasswdClicked()
		{
			// Stored in the field so that UpdatePasswdCallBack, which runs later, can pick the
			// first-time or change message.
			hasPw = (PlayerDataGetter.GetPlayer().has_pw == 0) ? false : true;

			//已设置过密码时使用变更用的按钮文本。
			btnText = hasPw ? LanguageJP.MENU_CHANGE_DEVICE_POP_BTN11 : LanguageJP.MENU_CHANGE_DEVICE_POP_BTN31;

			//还没设置过密码的话，直接进入密码设置界面
			if (hasPw)
			{
				string title = LanguageJP.MENU_CHANGE_DEVICE_CONFIRM_BTN;
				string url = "Game/Main/Menu/Prefab/ChangeDevicePopup";
				GameObject dialog;
				List<ConfirmButton> buttonList = new List<ConfirmButton>();
				buttonList.Add(new ConfirmButton(ConfirmButtonType.YesBtn, btnText, PasswordConfirmCallBack));
				buttonList.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, null));
				dialog = PopupDlgController.Popup(title, url, buttonList, true);
				// false selects the agreement layout. Its Yes button leads to
				// PasswordConfirmCallBack rather than sending anything.
				dialog.GetComponentInChildren<ChangeDevicePopup>().TextSetting(false);
			}
			else
			{
				PasswordConfirmCallBack();
			}
		}

		/// <summary>
		/// Opens the password entry popup in input layout and keeps its component so
		/// DevicePasswdUpdate can read it. The button text comes from btnText set by PasswdClicked.
		/// </summary>
		private void PasswordConfirmCallBack()
		{
			string title = LanguageJP.MENU_CHANGE_DEVICE_CONFIRM_BTN;
			string url = "Game/Main/Menu/Prefab/ChangeDevicePopup";
			GameObject dialog;
			List<ConfirmButton> buttonList = new List<ConfirmButton>();
			buttonList.Add(new ConfirmButton(ConfirmButtonType.YesBtn, btnText, DevicePasswdUpdate));
			buttonList.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, null));
			dialog = PopupDlgController.Popup(title, url, buttonList, true);
			updatePasswdPopup = dialog.GetComponentInChildren<ChangeDevicePopup>();
			updatePasswdPopup.TextSetting(true);
		}

		private void DevicePasswdUpdate()
		{

			// GetPasswd returns null after showing its own length popup when the trimmed entry is
			// empty or outside 6 to 12 characters, so no request is sent in that case.
			string passwd = updatePasswdPopup.GetPasswd();

			if (string.IsNullOrEmpty(passwd))
			{
				return;
			}

			BELUpdatePasswdLogic logic = this.gameObject.AddComponent<BELUpdatePasswdLogic>();
			logic.passwd = passwd;
			logic.functionDel = new BELGeneralAPILogic.FunctionDel(this.UpdatePasswdCallBack);
			logic.launch = true;
		}

		/// <summary>
		/// On failure nothing is shown here.
		/// </summary>
		private void UpdatePasswdCallBack(bool success, object obj)
		{
			if (success)
			{
				//未设置过密码时显示首次设置的信息，否则显示变更的信息。
				string title = !hasPw ? LanguageJP.MENU_CHANGE_DEVICE_FIRSTLOGIN_TITLE : LanguageJP.MENU_CHANGE_DEVICE_NOTFIRSTLOGIN_TITLE;
				string mainText = !hasPw ? LanguageJP.MENU_CHANGE_DEVICE_FIRSTLOGIN_MAINTEXT : LanguageJP.MENU_CHANGE_DEVICE_NOTFIRSTLOGIN_MAINTEXT;

				List<ConfirmButton> list = new List<ConfirmButton>();
				list.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
				PopupDlgController.Popup(title, mainText, list, false);
			}
		}

		private void Back() { ViewController.GetInstance().Back(null, true); }
	}
}
