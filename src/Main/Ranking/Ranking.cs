/*
 * Drives the ranking screen: Start wires the buttons and launches a BELRankingListLogic request,
 * and on success SetDefaultData builds the total-ranking tab, picks the vote button's behaviour
 * from the vote periods, sets the paging buttons and enables clicks half a second later. Paging
 * and tab switching share totalPageNum, which holds the page being shown, and
 * currentRankingDataType, which picks the request mode and which stored page count is read from
 * PlayerDataGetter. Each page request adds a new BELRankingListLogic component whose finish
 * call-back has the current tab reload through SendMessage("LoadData", this) and then refreshes
 * the paging buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Data;
using Game.Common.Api;
using Game.Common.GlobalData;
using Game.Common.Api.Model;
using Game.Common.View;
using Game.Common.Factory;
using Game.Common.ConstDef;
using Game.Common.Api.BusinessEntities;
using Game.Common.Scene;
using Game.Util;
using System;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Language;
using Game.Common.MyJacketImage;
using Game.Common.MasterEntities;

namespace Game.Main.Ranking
{
	public class Ranking : MonoBehaviour {

		public Button backBtn;
		public Button myRankingBtn;
		public Button voteRankingBtn;

		public Button prevBtn;
		public Button nextBtn;

		public GameObject tipTextContainer;

		/// <summary>
		/// Starts false and is set true by SetCanClick here and by RankingCurrentMonth, each time
		/// 0.5 s after an Invoke.
		/// </summary>
		[HideInInspector]public bool canClick;

		public Transform tabContainer;
		private GameObject currentTab;
		
		[HideInInspector]public RankingDataType currentRankingDataType = RankingDataType.totalRankingData;

		private VoteRankingInfo voteRankingInfo;

		private bool isNeedRequestApi;

		//各ボタンの体勢設定用
		private int totalPageNum;

		void Start () {
			backBtn.onClick.AddListener (BackBtnClickHandler);
			myRankingBtn.onClick.AddListener (MyRankingBtnClickHandler);

			prevBtn.onClick.AddListener (PrevBtnClickHandler);
			nextBtn.onClick.AddListener (NextBtnClickHandler);

			SendRankingListApi ();
		}

		void SendRankingListApi(){
			// The first request sets neither mode nor pageNo, unlike the paging handlers, and its
			// result goes to GetRankingListFinish.
			BELRankingListLogic BELRankingList = gameObject.AddComponent<BELRankingListLogic> ();
			BELRankingList.functionDel = GetRankingListFinish;
			BELRankingList.launch = true;
			// Page 1 is the start page; SetDefaultData sets it again once data arrives.
			totalPageNum = 1;
		}

		public void SetData(bool isNeed){
			this.isNeedRequestApi = isNeed;
		}

		/// <summary>
		/// Only success builds the screen; on failure no tab is created, the paging buttons keep
		/// their editor state and canClick stays false.
		/// </summary>
		private void GetRankingListFinish(bool succeed,object obj){
			if (succeed) {
				SetDefaultData ();
			}
		}

		private void SetDefaultData(){
			//初期表示データはファンランキングが原則
			currentTab = GameObjectFactory.Create ("Game/Main/Ranking/Prefab/RankingTotal", tabContainer);
			// The total tab is built directly and given this script, so it starts as the current
			// tab, matching the total data type set below.
			RankingTotal rankingTabTotalScript = currentTab.GetComponent <RankingTotal> ();
			rankingTabTotalScript.LoadData (this);

			totalPageNum = 1;

			currentRankingDataType = RankingDataType.totalRankingData;
			//右送りキーが表示されるかの処理
			if (PlayerDataGetter.GetTotalRankingPage () > totalPageNum) {
				// Example: with a stored total page count of 3, 3 > 1 so next is shown;
				// SetPrevNextBtnActive below applies the same rule again.
				nextBtn.gameObject.SetActive (true);
			}

			voteRankingInfo = PlayerDataGetter.GetVoteRankingInfo ();
			if (voteRankingInfo != null) {
				System.DateTime currentTime = System.DateTime.Now;
				System.DateTime votePeriodStartTime = DateTimeUtil.TimestampToDateTime (voteRankingInfo.start_at);
				System.DateTime votePeriodEndTime = DateTimeUtil.TimestampToDateTime (voteRankingInfo.end_at);

				System.DateTime startSingleVoteTime = DateTimeUtil.TimestampToDateTime (voteRankingInfo.vote_start_at);
				System.DateTime endSingleVoteTime = DateTimeUtil.TimestampToDateTime (voteRankingInfo.vote_end_at);

				// The vote window runs from start_at to vote_end_at and the result window from
				// vote_end_at to end_at. Outside both, including the exact start_at instant, no
				// listener is added here.
				if (currentTime > votePeriodStartTime && currentTime < endSingleVoteTime) {
					GameObjectFactory.Create ("Game/Main/Ranking/Prefab/IconRankingAnima", tipTextContainer.transform);
					voteRankingBtn.onClick.AddListener (VoteRankingBtnForVoteTopClickHandler);

				} else if (currentTime >= endSingleVoteTime && currentTime < votePeriodEndTime) {
					GameObjectFactory.Create ("Game/Main/Ranking/Prefab/IconRankingResultAnima", tipTextContainer.transform);
					voteRankingBtn.onClick.AddListener (VoteRankingBtnForVoteResultClickHandler);
				}
			} else {
				// GameObject.Find only finds active objects; with no vote info the button is
				// looked up by name and hidden.
				if (GameObject.Find ("VoteRankingBtn") != null) {
					GameObject.Find ("VoteRankingBtn").SetActive (false);
				}
			}
			//前後送りボタンを状況に応じて出すor消す処理
			SetPrevNextBtnActive ();

			// Invoke calls SetCanClick by its name string, so renaming that method stops clicks
			// from ever being enabled.
			Invoke ("SetCanClick", 0.5F);
		}

		private void SetCanClick(){
			this.canClick = true;
		}

		#region Click handle
		private void BackBtnClickHandler(){
			ViewController.GetInstance ().Back (null, true);
		}

		private void MyRankingBtnClickHandler(){
			// Opens the own-ranking popup over the UI container; the popup fills itself in its own
			// Awake and Start.
			GameObject rankingFansOwnDetail = GameObjectFactory.Create ("Game/Main/Ranking/Prefab/RankingFansOwnDetail", SceneConstant.UIContainer.transform);
			RankingFansOwnDetail rFOwnDetailScript = rankingFansOwnDetail.GetComponent<RankingFansOwnDetail> ();
		}

		//投票ランキング ボタンを押したらのハンドラー（投票期間）
		private void VoteRankingBtnForVoteTopClickHandler(){
			// Pushes the vote page onto the page container; reachable only if the vote window was
			// open when SetDefaultData ran.
			GameObject voteRankeTop = StackViewFactory.Create ("Game/Main/Ranking/Prefab/RankingVoteTop", SceneConstant.sceneContainer.pageContainer, true).gameObject;
			RankingVoteTop rVoteTopScript = voteRankeTop.GetComponent<RankingVoteTop> ();
		}
		//投票ランキング ボタンを押したらのハンドラー（結果発表期間）
		private void VoteRankingBtnForVoteResultClickHandler(){
			StackViewFactory.Create ("Game/Main/Ranking/Prefab/RankingVoteResult", SceneConstant.sceneContainer.pageContainer, true);
		}

		//「一つ前へ」ボタンを押したらのハンドラー
		private void PrevBtnClickHandler(){

			int currentPageNo = 0;
			// totalPageNum is the shown page: from page 3 this asks for page 2. It changes before
			// the reply arrives, and the buttons are later set from the new number.
			totalPageNum--;
			currentPageNo = totalPageNum;

			BELRankingListLogic BELRankingList = gameObject.AddComponent<BELRankingListLogic> ();
			BELRankingList.mode = (int)currentRankingDataType;
			BELRankingList.pageNo = currentPageNo;
			BELRankingList.functionDel = PagingRankingListFinish;
			BELRankingList.launch = true;
		}
		//「一つ後へ」ボタンを押したらのハンドラー
		private void NextBtnClickHandler(){

			int currentPageNo = 0;
			// Example: from page 1 this asks for page 2 in the current tab's mode.
			totalPageNum++;
			currentPageNo = totalPageNum;

			BELRankingListLogic BELRankingList = gameObject.AddComponent<BELRankingListLogic> ();
			BELRankingList.mode = (int)currentRankingDataType;
			BELRankingList.pageNo = currentPageNo;
			BELRankingList.functionDel = PagingRankingListFinish;
			BELRankingList.launch = true;
		}
	
		private void PagingRankingListFinish(bool succeed,object obj){
			// The tab reloads without a succeed check; SendMessage calls LoadData on every
			// component of the tab object that has it.
			currentTab.SendMessage ("LoadData", this);

			SetPrevNextBtnActive ();
		}
		#endregion

		public void SwitchTabHandler(string tabName){
			// The old tab is destroyed before the new one is built into the same container.
			Destroy (currentTab);
			// The text before the first underscore names the tab's prefab, e.g. "RankingCurrentMonth".
			string str = tabName.Split ('_') [0];
			currentTab = GameObjectFactory.Create ("Game/Main/Ranking/Prefab/" + str, tabContainer);
			// Any prefix other than RankingCurrentMonth is treated as the total ranking.
			currentRankingDataType = str == "RankingCurrentMonth" ? RankingDataType.monthlyRankingData : RankingDataType.totalRankingData;
			// The new tab loads once now and again when the page 1 reply reaches
			// PagingRankingListFinish.
			currentTab.SendMessage ("LoadData", this);
			// Page 1 of that tab's list is then asked for as the next button asks, and shown when it comes.
			totalPageNum = 0;
			// Setting 0 first makes NextBtnClickHandler step up to page 1.
			NextBtnClickHandler ();
		}

		private void SetPrevNextBtnActive(){
			// Page 1 has no previous page. The next button shows only while the page number is
			// below the stored page count of the current tab's list.
			if (this.totalPageNum == 1) {
				prevBtn.gameObject.SetActive (false);
			} else {
				prevBtn.gameObject.SetActive (true);
			}

			// Example: on the monthly tab at page 2 with 2 monthly pages, prev is shown and next
			// is hidden.
			int totalPage = currentRankingDataType == RankingDataType.monthlyRankingData ? PlayerDataGetter.GetCurrentMonthRankingPage () : PlayerDataGetter.GetTotalRankingPage ();
			if (this.totalPageNum < totalPage) {
				nextBtn.gameObject.SetActive (true);
			} else {
				nextBtn.gameObject.SetActive (false);
			}
		}

		void OnEnable () 
		{
			// Runs on every enable, so returning to this view shows the header again.
			SceneConstant.sceneContainer.header.Show ();
		}
			
		void OnDestroy(){
			backBtn.onClick.RemoveListener (BackBtnClickHandler);
			myRankingBtn.onClick.RemoveListener (MyRankingBtnClickHandler);
			// All vote button listeners are removed, since which handler SetDefaultData added
			// depends on the vote period.
			voteRankingBtn.onClick.RemoveAllListeners ();

			prevBtn.onClick.RemoveListener (PrevBtnClickHandler);
			nextBtn.onClick.RemoveListener (NextBtnClickHandler);
		}
	}
}
