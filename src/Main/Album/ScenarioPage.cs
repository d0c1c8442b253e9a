/*
 * Lists album scenarios for one character, or for all when the id is 0, under trunk, events and
 * ending tabs. Each tab handler reloads scenarioInfoList for its album type and reruns Init. Init
 * passes the list to the grid's item controller and to the infinite scroller. Clicking a thumbnail
 * resolves the scenario files the player has read and opens a confirm dialog; its read button
 * plays those files through ScenarioController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Game.Api.Model.PlayerSignIn;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Common.Api.Model;
using Game.Common.PhotoMusicView;
using Game.Common.Popup;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Scenario;
using Game.Common.GlobalData;
using Game.Common;
using Game.Common.Scene;
using Game.Common.Scroll;

namespace Game.Main.Album {

	public class ScenarioPage : GridScroll {
		/// <summary>
		/// Set to 0 when no character is given; it is passed to every scenario query.
		/// </summary>
		public int characterId;
		private List<BELAlbumScenarioInfo> scenarioInfoList;
		public List<GameObject> itemList = new List<GameObject> ();
		private AlbumThumb selectedThumb;
		private AlbumType albumType;
		private MCharacter character;

		/// <summary>
		/// These three fields are filled together by GetScenarioInfoDetailList and consumed by
		/// ConfirmCallBack.
		/// </summary>
		private List<string> scenarioInfoDetailList;
		private int scenarioType;
		private string utageFilePath;

		// 左右按钮
		private int itemWidth = 226;
		private int itemSpace = 10;
		private int scrollCount = 4;

		void Start () {
			leftArrow.onClick.AddListener (LeftArrowClicked);
			rightArrow.onClick.AddListener (RightArrowClicked);

			StartCoroutine (Init ());
		}

		public void SetData (MCharacter character) {
			this.character = character;
			this.characterId = character == null ? 0 : character.id;
			this.albumType = AlbumType.trunk;
			// The trunk list is requested with the flag true, as TrunkCgClickHandler does; the
			// events and ending tabs pass false.
			this.scenarioInfoList = BELLocalPlayerData.GetAlbumScenarioByType (this.albumType, this.characterId, true);
		}

		//===============================================================================
		// 各ページ
		//===============================================================================

		public IEnumerator Init () {
			this.SetArrowBtn (scenarioInfoList.Count, itemWidth, itemSpace, scrollCount);

			var itemController = this.grid.GetComponent<ItemControllerScenarioPage> ();
			if (itemController != null) {
				itemController.AlbumInfoItemClick = AlbumThumbItemClick;
				itemController.SetData (this, AlbumTabType.scenario, scenarioInfoList);
			}

			var scrollController = this.grid.GetComponent<InfiniteScrollDoubleRow> ();
			if (scrollController != null) {
				scrollController.SetData (scenarioInfoList);
			}

			yield return 1;
		}

		public void AlbumThumbItemClick (AlbumThumb albumThumb) {
			this.selectedThumb = albumThumb;
			// Runs before the dialog opens, so ConfirmCallBack finds the file list, type and path
			// ready.
			this.scenarioInfoDetailList = this.GetScenarioInfoDetailList (albumThumb.albumScenario);

			
			var title = albumThumb.albumScenario.characterName;
			string prefabName = "Game/Main/Album/Prefab/AlbumDetailConfirmDlg";
			GameObject g = PopupDlgController.Popup (title, prefabName, new List<ConfirmButton> { 
				new ConfirmButton(ConfirmButtonType.YesBtn, Game.Common.Language.LanguageJP.READ, () => { ConfirmCallBack(); }),
				new ConfirmButton(ConfirmButtonType.NoBtn, Game.Common.Language.LanguageJP.NO_BTN)
			}, true);
			g.GetComponentInChildren<AlbumDlg> ().SetData (albumThumb.albumScenario);
		}

		public void ConfirmCallBack () {
			// If the selected scenario had no read details, the file list is empty. The type and
			// path then keep their values from an earlier selection, or 0 and null if there was
			// none.
			ScenarioController.GetInstance ().PlaySingle (this.scenarioType, this.utageFilePath, this.scenarioInfoDetailList);
		}

		public void TrunkCgClickHandler () {
			this.albumType = AlbumType.trunk;
			this.scenarioInfoList = BELLocalPlayerData.GetAlbumScenarioByType (this.albumType, this.characterId, true);
			StartCoroutine (Init ());
		}

		public void EventCgClickHandler () {
			this.albumType = AlbumType.events;
			this.scenarioInfoList = BELLocalPlayerData.GetAlbumScenarioByType (this.albumType, this.characterId, false);
			StartCoroutine (Init ());
		}

		public void EndingCgClickHandler () {
			this.albumType = AlbumType.ending;
			this.scenarioInfoList = BELLocalPlayerData.GetAlbumScenarioByType (this.albumType, this.characterId, false);
			StartCoroutine (Init ());
		}

		void DestroyList () {
			foreach (GameObject g in this.itemList) {
				Destroy (g);
			}
			this.itemList.Clear ();
		}

		/// <summary>
		/// Counts master detail rows with the same album scenario id by scanning all of
		/// albumScenarioDetailHb.
		/// </summary>
		int TotalCount (BELAlbumScenarioInfo scenarioInfo) {
			var count = 0;
			foreach (System.Collections.DictionaryEntry entry in MasterData.albumScenarioDetailHb) {
				if ((entry.Value as MAlbumScenarioDetail).m_album_scenario_id == scenarioInfo.m_album_scenario_id) {
					count++;
				}
			}
			return count;
		}

		List<string> GetScenarioInfoDetailList (BELAlbumScenarioInfo scenarioInfo) {
			List<string> scenarioInfoDetailList = new List<string> ();
			List<MAlbumScenarioDetail> tempAlbumScenarioDetailList = new List<MAlbumScenarioDetail> ();

			// Resolves only the detail ids the player has read. Each id gets a linear scan that
			// stops at the first master row with that id; ids with no master row are dropped.
			List<int> m_album_scenario_detail_id_list = scenarioInfo.hasReadAlbumDetailIdList;

			var masterAlbumScenarioDetailList = MasterData.albumScenarioDetailHb;
			foreach (var id in m_album_scenario_detail_id_list) {
				foreach (System.Collections.DictionaryEntry entry in masterAlbumScenarioDetailList) {
					var detail = entry.Value as MAlbumScenarioDetail;
					if (detail.id == id) {
						tempAlbumScenarioDetailList.Add (detail);
						break;
					}
				}
			}

			// Ordered by MAlbumScenarioDetail's own comparison, so playback follows that order
			// rather than the order of the read list.
			tempAlbumScenarioDetailList.Sort ();

			foreach (var detail in tempAlbumScenarioDetailList) {
				var scenario = MasterData.GetMScenario (detail.m_scenario_id);

				scenarioInfoDetailList.Add (scenario.utage_file_name);
			}

			// Type and path come from the first detail after sorting. For example, if details A
			// and B sort as B then A, B's scenario supplies both.
			if (tempAlbumScenarioDetailList.Count > 0) {
				var scenario = MasterData.GetMScenario (tempAlbumScenarioDetailList[0].m_scenario_id);
				this.scenarioType = scenario.scenario_type;
				this.utageFilePath = scenario.utage_file_path;
			}

			return scenarioInfoDetailList;
		}
	}
}
