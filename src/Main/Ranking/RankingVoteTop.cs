/*
 * Drives the vote ranking top page by requesting the vote list and then enabling or disabling the
 * ranking result, vote and entry buttons. Those states come from the current local time and the
 * vote window in VoteRankingInfo. The other buttons go back, open the reward page in a web view,
 * or push the result and vote pages onto the page container. After an entry, the entry dialog
 * calls ShowVoteButtons again so the buttons are recomputed.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Api.Model;
using System;
using Game.Util;
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Common.View;
using Game.Common.Popup;
using Game.Common.Language;
using Game.Common.Factory;
using Game.Common.Scene;

namespace Game.Main.Ranking
{
	public class RankingVoteTop : MonoBehaviour
	{
		public Button backBtn;
		public Text voteTimeValue;
		public Button rankingBonusBtn;

		public Button rankingBtn;
		public GameObject rankingBtn_none;

		public Button voteBtn;
		public GameObject voteBtn_none;

		public Button voteEntryBtn;
		public GameObject voteEntryBtn_none;

		VoteRankingInfo voteRankingInfo;

		void Start ()
		{
			// The list request runs on a component added to this object, and its result comes back
			// through functionDel into GetVoteListFinish.
			BELVoteListLogic belVoteList = gameObject.AddComponent<BELVoteListLogic> ();
			belVoteList.functionDel = GetVoteListFinish;
			belVoteList.launch = true;

			backBtn.onClick.AddListener (BackBtnClickHandle);
			rankingBonusBtn.onClick.AddListener (RankingBonusBtnClickHandler);
			voteBtn.onClick.AddListener (VoteBtnClickHandler);
		}

		/// <summary>
		/// On success the info is read from PlayerDataGetter rather than from obj; on failure the
		/// buttons keep their prefab state.
		/// </summary>
		void GetVoteListFinish (bool succeed, object obj)
		{
			if (succeed) {
				Debug.Log ("get succeed....");
				SetData (PlayerDataGetter.GetVoteRankingInfo ());
			}
		}

		public void SetData (VoteRankingInfo voteRankingInfo)
		{
			this.voteRankingInfo = voteRankingInfo;
			ShowVoteButtons ();
		}

		/// <summary>
		/// Also used as the entry dialog's finish callback. Without an argument it relies on
		/// voteRankingInfo already being set by SetData.
		/// </summary>
		public void ShowVoteButtons (VoteRankingInfo info = null)
		{
			if (info != null) {
				voteRankingInfo = info;
			}

			DateTime currentTime = DateTime.Now;
			DateTime rankingStartTime = DateTimeUtil.TimestampToDateTime (voteRankingInfo.start_at);
			DateTime rankingEndTime = DateTimeUtil.TimestampToDateTime (voteRankingInfo.end_at);

			DateTime voteStartTime = DateTimeUtil.TimestampToDateTime (voteRankingInfo.vote_start_at);
			DateTime voteEndTime = DateTimeUtil.TimestampToDateTime (voteRankingInfo.vote_end_at);

			// The custom format copies 月 and 日 literally, so March 5 shows as 03月05日.
			voteTimeValue.text = string.Format (LanguageJP.RANKING_VOTERANKING_TIMESPACE, voteStartTime.ToString ("MM月dd日"), voteEndTime.ToString ("MM月dd日"));

			// The result button opens only strictly after vote start, so at exactly voteStartTime
			// it stays disabled while the vote button below is already enabled.
			if (currentTime > voteStartTime) {
				rankingBtn.enabled = true;
				rankingBtn_none.SetActive (false);
				// The listener is removed before it is added, so calling this method again
				// keeps a single handler.
				rankingBtn.onClick.RemoveListener (RankingResultBtnClickHandler);
				rankingBtn.onClick.AddListener (RankingResultBtnClickHandler);
			} else {
				rankingBtn.enabled = false;
				rankingBtn_none.SetActive (true);
			}

			// Entry is allowed while the player has not entered, which is is_entry == 0, and
			// voting has not ended. Calling this method again here stacks duplicate handlers.
			if (voteRankingInfo.is_entry == 0 && currentTime < voteEndTime) {
				voteEntryBtn.enabled = true;
				voteEntryBtn_none.SetActive (false);
				voteEntryBtn.onClick.AddListener (VoteEntryBtnClickHandler);
			} else {
				voteEntryBtn.enabled = false;
				voteEntryBtn_none.SetActive (true);
			}

			// Both ends of the vote window are inclusive here, unlike the entry check above, which
			// already turns entry off at voteEndTime itself.
			if (currentTime >= voteStartTime && currentTime <= voteEndTime) {
				voteBtn.enabled = true;
				voteBtn_none.SetActive (false);
			} else {
				voteBtn.enabled = false;
				voteBtn_none.SetActive (true);
			}
		}

		void BackBtnClickHandle ()
		{
			ViewController viewController = ViewController.GetInstance ();
			viewController.Back ();
		}

		void RankingBonusBtnClickHandler ()
		{
			GameObject webViewDlgGameObject = GameObjectFactory.Create ("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
			WebViewDlg webViewDlg = webViewDlgGameObject.GetComponent<WebViewDlg> ();
			webViewDlg.OpenUrl (voteRankingInfo.reward_url, LanguageJP.WEBVIEW_TITLE_RANKING_REWARD);
		}

		void RankingResultBtnClickHandler ()
		{
			StackViewFactory.Create ("Game/Main/Ranking/Prefab/RankingVoteResult", SceneConstant.sceneContainer.pageContainer);
		}

		void VoteBtnClickHandler ()
		{
			StackViewFactory.Create ("Game/Main/Ranking/Prefab/RankingVote", SceneConstant.sceneContainer.pageContainer);
		}

		void VoteEntryBtnClickHandler ()
		{
			GameObject voteEntryDlgGameObject = GameObjectFactory.Create ("Game/Main/Ranking/Prefab/RankingVoteEntryDlg", SceneConstant.UIContainer.transform);
			RankingVoteEntryDlg rankingVoteEntryDlg = voteEntryDlgGameObject.GetComponent<RankingVoteEntryDlg> ();
			// The dialog reports back through ShowVoteButtons, so the buttons are recomputed with
			// whatever info the dialog passes.
			rankingVoteEntryDlg.voteEntryFinish = ShowVoteButtons;
		}

		void OnEnable ()
		{
			// Runs on every activation, so returning to this page shows the header again.
			SceneConstant.sceneContainer.header.Show ();
		}

		void OnDestroy ()
		{
			backBtn.onClick.RemoveListener (BackBtnClickHandle);
			rankingBonusBtn.onClick.RemoveListener (RankingBonusBtnClickHandler);
			rankingBtn.onClick.RemoveListener (RankingResultBtnClickHandler);
			voteBtn.onClick.RemoveListener (VoteBtnClickHandler);
			voteEntryBtn.onClick.RemoveListener (VoteEntryBtnClickHandler);
		}
	}
}
