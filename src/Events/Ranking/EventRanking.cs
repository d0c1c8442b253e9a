/*
 * Shows the event ranking one page at a time. Start asks a BELEventRankingLogic component for the
 * data, and GetEventRankingFinish handles its reply. On success that callback wires the buttons
 * once. It then copies the ranking entries into a list, hands them to the grid's
 * ItemControllerEventRanking and InfiniteScroll, and refreshes the prev/next buttons. The prev and
 * next handlers change currentPageNum and send the same request again with the same callback.
 * OnDestroy removes the listeners.
 */
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.View;
using Game.Scenario;
using Game.Common.Factory;
using Game.Common.Popup;
using Game.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Events.Jacket;
using Game.Api.Model.PlayerSignIn;

namespace Game.Events.Ranking {
	public class EventRanking : Game.Common.Scroll.GridDisplay {

		#region Constructor

		#endregion


		#region Members

		/// <summary>
		/// Event master record taken from EventInstance in Start; its id goes into every ranking
		/// request, and its title and reward_url feed the header and the reward web view.
		/// </summary>
		private MEvents events;
		/// <summary>
		/// Page numbers start at 1. The prev/next handlers change this before their request, and
		/// SetPrevNextBtnActive compares it against the total page count.
		/// </summary>
		private int currentPageNum = 1;
		#endregion


		#region Controlls
		public Button backBtn;
		public Text title;
		public Button oneSelfRankingBtn;
		public GameObject oneSelfNotActive;
		public Button getRewardBtn;
		public Button prevBtn;
		public Button nextBtn;
		public GameObject grid;

		#endregion


		#region MonoBehaviour
		// Use this for initialization
		List<GameObject> tempList = new List<GameObject>();
		/// <summary>
		/// Every page load comes back through GetEventRankingFinish, so this flag lets AddClickHand
		/// run only on the first successful load. Without it each page change would add the
		/// listeners again and one click would fire several times.
		/// </summary>
		private bool isSelfRankingBtnOK;
		private float width = 320.0f;
		float height = 380.0f;
		void Start() {
			events = EventInstance.GetInstance().GetEvent();
			EventInstance.GetInstance().CreateBgSprite(this.transform);	
			title.text = string.Format(LanguageJP.EVENT_RANKING_TITLE, events.title);
			// A request is a new logic component added to this GameObject; eventId and the
			// callback are assigned before launch is set to true.
			BELEventRankingLogic game = this.gameObject.AddComponent<BELEventRankingLogic>();
			game.eventId = events.id;
			game.functionDel = this.GetEventRankingFinish;
			game.launch = true;
		}
		#endregion


		#region Evnet Hand
		/// <summary>
		/// The self-ranking button gets a listener only when the player has at least one event
		/// character; otherwise it is disabled and the not-active overlay is shown.
		/// </summary>
		void AddClickHand() {
			backBtn.onClick.AddListener(BackBtnClickHandle);
			Dictionary<int, EventCharacter> eventCharacterDictionary = PlayerDataGetter.GetEventCharacterDictionary();
			if (eventCharacterDictionary == null || eventCharacterDictionary.Count == 0) {
				oneSelfRankingBtn.enabled = false;
				oneSelfNotActive.SetActive(true);
			} else {
				oneSelfRankingBtn.enabled = true;
				oneSelfNotActive.SetActive(false);
				oneSelfRankingBtn.onClick.AddListener(OneselfRankingBtnClickHandler);
			}
			getRewardBtn.onClick.AddListener(RankingRewardBtnClickHandler);
			prevBtn.onClick.AddListener(PrevBtnClickHandler);
			nextBtn.onClick.AddListener(NextBtnClickHandler);

		}
		#endregion


		#region Private Function
		/// <summary>
		/// On failure nothing on screen changes, including the buttons and the page number.
		/// </summary>
		private void GetEventRankingFinish(bool succeed, object obj) {
			if (succeed) {
				if (!isSelfRankingBtnOK) {
					AddClickHand();
					isSelfRankingBtnOK = true;
				}
				List<EventRankingInfo> eventRankingList = new List<EventRankingInfo>();
				Dictionary<int, EventRankingInfo> eventRankingDictionary = PlayerDataGetter.GetEventRankingDictionary();
				if (eventRankingDictionary != null) {
					grid.SetActive(true);
					// Entries are listed in the dictionary's enumeration order; nothing here sorts
					// them.
					foreach (KeyValuePair<int, EventRankingInfo> pair in eventRankingDictionary) {
						eventRankingList.Add(pair.Value);
					}
					SetArrowBtn(grid, eventRankingList.Count, width, 3);
					ItemControllerEventRanking eventRankingController = grid.GetComponent<ItemControllerEventRanking>();
					if (eventRankingController != null) {
						eventRankingController.SetData(events, eventRankingList);
					}

					InfiniteScroll infinit = grid.GetComponent<InfiniteScroll>();
					if (infinit != null) {
						// Creates at most CREATE_DETAULT_ITEM_COUNT items up front; for example, 5
						// entries with a larger constant give 5 items.
						infinit.DefaultItemCount = eventRankingList.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : eventRankingList.Count;
						// create item on steup 
						infinit.CreatDefaultItem();
					}

				} else {
					grid.SetActive(false);
				}
				// Runs even when there is no ranking data, so the arrows still match
				// currentPageNum.
				SetPrevNextBtnActive();
			}
		}

		/// <summary>
		/// For example, page 2 of 3 shows both buttons, and page 3 of 3 shows only prev. A total of
		/// 0 or 1 hides next.
		/// </summary>
		private void SetPrevNextBtnActive() {
			if (currentPageNum == 1) {
				prevBtn.gameObject.SetActive(false);
			} else {
				prevBtn.gameObject.SetActive(true);
			}

			int total = PlayerDataGetter.GetEventRankingTotalPage();
			if (currentPageNum < total) {
				nextBtn.gameObject.SetActive(true);
			} else {
				nextBtn.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// The page number changes before the request and is not restored if the request fails;
		/// buttons are refreshed only on success.
		/// </summary>
		private void PrevBtnClickHandler() {
			--currentPageNum;
			//get ranking data 
			BELEventRankingLogic game = this.gameObject.AddComponent<BELEventRankingLogic>();
			game.eventId = events.id;
			game.pageNum = currentPageNum;
			game.functionDel = this.GetEventRankingFinish;
			game.launch = true;
		}

		/// <summary>
		/// Same flow as PrevBtnClickHandler, one page forward.
		/// </summary>
		private void NextBtnClickHandler() {
			++currentPageNum;
			//get ranking data 
			BELEventRankingLogic game = this.gameObject.AddComponent<BELEventRankingLogic>();
			game.eventId = events.id;
			game.pageNum = currentPageNum;
			game.functionDel = this.GetEventRankingFinish;
			game.launch = true;
		}

		private void BackBtnClickHandle() {
			ViewController.GetInstance().Back(null, true);
		}

		/// <summary>
		/// Opens the own-ranking panel under the UI container; the panel loads its own data in its
		/// Start.
		/// </summary>
		private void OneselfRankingBtnClickHandler() {
			GameObject ownDetailPanel = GameObjectFactory.Create("Game/Events/Ranking/Prefab/EventRankingOwnDetail", SceneConstant.UIContainer.transform);
		}

		/// <summary>
		/// Opens a web view on the event's reward_url, titled with the ranking-reward text.
		/// </summary>
		private void RankingRewardBtnClickHandler() {
			GameObject webview = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
			WebViewDlg webviewDlg = webview.GetComponent<WebViewDlg>();
			webviewDlg.OpenUrl(events.reward_url, LanguageJP.WEBVIEW_TITLE_RANKING_REWARD);
		}
		#endregion


		#region Destory Game Object

		void OnDestroy() {
			backBtn.onClick.RemoveListener(BackBtnClickHandle);
			// RemoveAllListeners is used here because the self-ranking listener is added only in
			// one branch of AddClickHand.
			oneSelfRankingBtn.onClick.RemoveAllListeners();
			getRewardBtn.onClick.RemoveListener(RankingRewardBtnClickHandler);
			prevBtn.onClick.RemoveListener(PrevBtnClickHandler);
			nextBtn.onClick.RemoveListener(NextBtnClickHandler);

		}


		#endregion
	}
}
