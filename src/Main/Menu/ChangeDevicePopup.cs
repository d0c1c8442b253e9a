/*
 * Password dialog used by ChangeDevice in two layouts chosen by TextSetting. One is an agreement
 * layout with a confirm text, and the other is an input layout that shows the migrate section.
 * GetPasswd validates the entry and returns it Base64-encoded, or returns null after showing an
 * error popup.
 */
using System;
using System.Collections.Generic;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Menu
{
	/// <summary>
	/// パスワードを入力するダイアログ
	/// </summary>
	public class ChangeDevicePopup : MonoBehaviour
	{
		public InputField inputPasswd;
		public Text title1;
		public Text ID;
		public Text notice;
		public Text notice1;
		public Text notice2;
		public Text confirm;
		public Text title2;
		public GameObject migrate;

		void Start()
		{

		}

		/// <summary>
		/// 文言設定処理。
		/// </summary>
		/// <param name="isMigrate">If set to <c>true</c> is migrate.</param>
		public void TextSetting(bool isMigrate)
		{
			//プレイ中の引継ぎ変更コード
			title1.text = LanguageJP.MENU_CHANGE_DEVICE_OLD_POP_ACCOUNT;
			//引継ぎ変更コード
			ID.text = StringUtils.NumberFormat(PlayerDataGetter.GetPlayer().migration_code);
			//移行が完了すると、このアカウントの引継ぎ変更コードは変更されます。
			notice.text = LanguageJP.MENU_CHANGE_DEVICE_POP_CONTENT1;
			//新しいパスワードを設定しない場合、戻ることができませんので、特にご注意ください。
			notice1.text = LanguageJP.MENU_CHANGE_DEVICE_POP_CONTENT3;
			//※設定されたパスワードは保証します。決して開示いたしませんので、ご安心ください。
			notice2.text = LanguageJP.MENU_CHANGE_DEVICE_POP_CONTENT2;

			// true shows the migrate section with its two-line title and hides the confirm text;
			// false does the reverse and fills in the agreement text.
			if (isMigrate)
			{
				migrate.SetActive(true);
				//引き継ぐ際に入力するパスワード
				title2.text = LanguageJP.MENU_CHANGE_DEVICE_POP_CONTENT4 + "\n" +LanguageJP.MENU_CHANGE_DEVICE_POP_CONTENT32;

				confirm.gameObject.SetActive(false);
			}
			else
			{
				migrate.SetActive(false);
				confirm.gameObject.SetActive(true);
				//以上のことに同意し、口座の移行を許可する
				confirm.text = LanguageJP.MENU_CHANGE_DEVICE_POP_CONTENT11;
			}

		}

		public string GetPasswd()
		{
			string passwd = inputPasswd.text.Trim();

			// Length is checked after Trim: "  abc12  " becomes 5 characters and is rejected,
			// while 6 to 12 characters pass.
			if (string.IsNullOrEmpty(passwd) || passwd.Length < 6 || passwd.Length > 12)
			{
				string title = LanguageJP.PASSWORD_COUNTUSE_TITLE;
				string mainText = LanguageJP.PASSWORD_COUNTUSE_MAINTEXT;
				List<ConfirmButton> list = new List<ConfirmButton>();
				list.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
				GameObject popup = PopupDlgController.Popup(title, mainText, list, false);
				// A null result means the error popup has already been shown to the user.
				return null;
			}

			// Bytes come from Encoding.Default, so for non-ASCII input the Base64 result depends
			// on the platform's default encoding.
			byte[] data = System.Text.Encoding.Default.GetBytes(passwd);
			return Convert.ToBase64String(data);
		}
	}
}
