using System; // Convert・Encoding
using System.Text; // StringBuilder
using Game.Common.Api.Model;
using Game.Common.Factory;
using Game.Common.Language;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Menu
{
	/// <summary>
	/// <para>移行パスワードと移行認証コードの入力制限。</para>
	/// </summary>
	public class ChangeDeviceMigrate : MonoBehaviour
	{
		/// <summary>
		/// Input dialog for moving an account onto this device. It validates a 9-character code and
		/// a password of 6 to 12 characters.
		/// </summary>
		public Text old;
		public Text notice;

		public Text ID;
		public Text Pass;
		public InputField IDInput;
		public InputField PassInput;
		public Text notice2;

		// パスワード最少長さ。
		private int passwdMinLen = 6;

		// パスワード最大長さ。
		private int passwdMaxLen = 12;

		// 移行認証コードの長さ。
		private int migrationCodeLen = 9;

		/// <summary>
		/// <para>文字表示。</para>
		/// </summary>
		void Start()
		{
			TextSetting();
		}

		/// <summary>
		/// <para>文字設定。</para>
		/// </summary>
		private void TextSetting()
		{
			//引継ぎOLD
			old.text = LanguageJP.MENU_CHANGE_DEVICE_POP_CONTENT5;
			//PASSWORDをお忘れになった場合・・・
			notice.text = LanguageJP.MENU_CHANGE_DEVICE_POP_CONTENT22;
			//引継ぎコード
			ID.text = LanguageJP.MENU_CHANGE_DEVICE_POP_ACCOUNT;
			//パスワード（半角英数6～12文字）
			Pass.text = LanguageJP.MENU_CHANGE_DEVICE_POP_CONTENT4;
			//プレイ中の引継ぎ変更コードに切り替わります
			notice2.text = LanguageJP.MENU_CHANGE_DEVICE_POP_CONTENT25;
		}

		/// <summary>
		/// <para>入力値が有効である検査。</para>
		/// 		<para>字数がおかしい場合、または空白のみの場合は、false。</para>
		/// </summary>
		/// <returns><c>true</c> if this instance is valid; otherwise, <c>false</c>.</returns>
		public bool InputValid()
		{
			// 引継コードを取得する
			string inputId = IDInput.text;
			// パスワードを取得する
			string inputPasswd = PassInput.text;

			// The lengths are checked on the untrimmed text, so spaces count toward the 9
			// characters and the 6 to 12 characters.
			if (inputId.Length != migrationCodeLen)
			{
				return false;
			}

			if (inputPasswd.Length < passwdMinLen || inputPasswd.Length > passwdMaxLen)
			{
				return false;
			}

			// Rejects input made only of spaces that still passes the length checks, for example "
			// " for the password.
			if (string.IsNullOrEmpty(inputPasswd.Trim()) || string.IsNullOrEmpty(inputId.Trim()))
			{
				return false;
			}

			// The code is sent as a number, so nine characters that are not one are rejected too.
			int migrationCode;
			return int.TryParse(GetMigrateCode(), out migrationCode);
		}

		/// <summary>
		/// 获取用户登录时输入的密码
		/// </summary>
		/// <returns>The passwd.</returns>
		public string GetPasswd()
		{
			// The password is trimmed, then Base64-encoded from the platform default encoding. For
			// example, "abc123" becomes "YWJjMTIz".
			string inputPasswd = PassInput.text.Trim();
			byte[] data = System.Text.Encoding.Default.GetBytes(inputPasswd);
			return Convert.ToBase64String(data);
		}

		/// <summary>
		/// 获取用户登录时输入的移行认证码
		/// </summary>
		/// <returns>The migrate code.</returns>
		public string GetMigrateCode()
		{
			return IDInput.text.Trim();
		}
	}
}
