/*
 * Reports a finished vote with the money earned and a count, formatted into a localized line; both
 * buttons play a tap sound and only close the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Language;
using Game.Common.Sound;
using Game.Util;

namespace Game.Main.Ranking
{
	public class VoteSuccessDlg : MonoBehaviour
	{
		public Text getMoneyText;
		public Button voteAginBtn;
		public Button closeBtn;

		void Start ()
		{
			voteAginBtn.onClick.AddListener (VoteAginBtnClickHandler);
			closeBtn.onClick.AddListener (CloseBtnClickHandler);
		}

		public void SetData (int money, int count)
		{
			// Money goes through NumberFormat.NumberThreeSprite, while count is printed as its
			// plain integer string.
			getMoneyText.text = string.Format (LanguageJP.RANKING_VOTERANKING_DOVOTE_SUCCEED, NumberFormat.NumberThreeSprite (money), count.ToString ());
		}

		void VoteAginBtnClickHandler ()
		{
			SoundControll.getInstance ().CreateSound ("tap", "sound", null);
			Destroy (gameObject);
		}

		void CloseBtnClickHandler ()
		{
			SoundControll.getInstance ().CreateSound ("tap", "sound", null);
			Destroy (gameObject);
		}
	}
}
