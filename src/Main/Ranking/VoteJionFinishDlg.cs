/*
 * Shown after entering the vote ranking; SetData fills the vote period text and picks the buttons
 * from the current time. Inside the vote window the confirm button opens the vote page and the
 * close button just closes. At any other time the confirm button reads OK, is moved to x 0, and is
 * the only way out because the close button is hidden.
 */
using UnityEngine;
using Game.Api.Model.PlayerSignIn;
using UnityEngine.UI;
using Game.Util;
using System;
using Game.Api.Model;
using Game.Common.Popup;
using Game.Common.Language;
using Game.Common.Sound;
using Game.Common.Factory;
using Game.Common.Scene;

namespace Game.Main.Ranking
{
	public class VoteJionFinishDlg : MonoBehaviour
	{
		public Text mainTipText;
		public Text timeSpaceValue;
		public Button confirmBtn;	//去投票//好
		public Button closeBtn;

		void Start ()
		{
		}

		public void SetData (VoteRankingInfo rankingInfo)
		{
			DateTime currentTime = DateTime.Now;
			DateTime rankingStartTime = DateTimeUtil.TimestampToDateTime (rankingInfo.start_at);
			DateTime rankingEndTime = DateTimeUtil.TimestampToDateTime (rankingInfo.end_at);

			DateTime voteStartTime = DateTimeUtil.TimestampToDateTime (rankingInfo.vote_start_at);
			DateTime voteEndTime = DateTimeUtil.TimestampToDateTime (rankingInfo.vote_end_at);

			// Only the vote window sets this to true; before rankingStartTime or from voteEndTime
			// on, neither branch matches and it stays false, giving the OK layout.
			bool isInVote = false;
			if (currentTime >= rankingStartTime && currentTime < voteStartTime) {
				isInVote = false;
			} else if (currentTime >= voteStartTime && currentTime < voteEndTime) {
				isInVote = true;
			}
			timeSpaceValue.text = string.Format (LanguageJP.RANKING_VOTERANKING_ENTRY_SUCCEED, voteStartTime.ToString ("MM月dd日"), voteEndTime.ToString ("MM月dd日"));
			if (isInVote) {
				mainTipText.text = "(投票でエルがもらえます)";
				confirmBtn.GetComponentInChildren<Text> ().text = "投票する";
				confirmBtn.onClick.AddListener (VoteClickHandler);
				closeBtn.onClick.AddListener (ClosePopupClickHandler);
			} else {
				mainTipText.text = "投票まで暫くお待ちください";
				confirmBtn.GetComponentInChildren<Text> ().text = "OK";
				confirmBtn.transform.localPosition = new Vector3 (0, confirmBtn.transform.localPosition.y, confirmBtn.transform.localPosition.z);
				confirmBtn.onClick.AddListener (ClosePopupClickHandler);
				closeBtn.gameObject.SetActive (false);
			}
		}

		void VoteClickHandler ()
		{
			SoundControll.getInstance ().CreateSound ("tap", "sound", null);
			Destroy (gameObject);
			// The dialog is only destroyed at frame end, so the vote page is still created after
			// the Destroy call.
			StackViewFactory.Create ("Game/Main/Ranking/Prefab/RankingVote", SceneConstant.sceneContainer.pageContainer);
		}

		void ClosePopupClickHandler ()
		{
			SoundControll.getInstance ().CreateSound ("tap", "sound", null);
			Destroy (gameObject);
		}

		void OnDestroy ()
		{
			// Listeners are added in SetData rather than Start, so all of them are cleared here.
			confirmBtn.onClick.RemoveAllListeners ();
			closeBtn.onClick.RemoveAllListeners ();
		}
	}
}
