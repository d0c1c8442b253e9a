/*
 * Fills the current-month ranking tab: Ranking creates it and calls LoadData, which keeps the
 * Ranking and runs GenerateGrid to copy the stored monthly ranking into a list, size the arrow
 * buttons, hand the list and data type to ItemControllerRanking and create the first items in
 * InfiniteScroll. Start enables the Ranking's clicks half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Main.StoryPage;
using Game.Common.Api.Model;
using Game.Common.Scroll;
using Game.Common.ConstDef;

namespace Game.Main.Ranking{
	public class RankingCurrentMonth : GridDisplay{
		
		#region UI参照
		public GameObject grid;
		#endregion

		private Ranking ranking;

		private List<GameObject> tempList = new List<GameObject>();

		private float width = 320F;
		private float height = 380F;

		void Start () {
			// SetCanClick uses ranking, so LoadData must have run within 0.5 s of Start.
			Invoke ("SetCanClick", 0.5F);
		}

		private void SetCanClick(){
			this.ranking.canClick = true;
		}		

		public void LoadData(Ranking ranking){
			this.ranking = ranking;
			StartCoroutine (GenerateGrid());
		}

		private IEnumerator GenerateGrid()
		{
			List<RankingList> rankingList = new List<RankingList> ();

			//仮データ送り（女優リストに選択されているデータの）
			Dictionary<int,RankingList> currentMonthRanking = PlayerDataGetter.GetCurrentMonthRankingDictionary ();
			// Entries follow the dictionary's enumeration order; no sort is done here.
			foreach(KeyValuePair<int,RankingList> entry in currentMonthRanking){
				rankingList.Add (entry.Value);
			}

			//左右送りボタンを含む総物件の横幅を取得して、右送りボタンを含む横幅か右送りを含まない横幅か判定する処理
			SetArrowBtn (grid, rankingList.Count, width, 3);

			//女優送りのハンドラーの送り元クラスにデータを渡す（スルー設計のため（送り先が2つ存在）、ハンドラーの送り元の方が送り先から参照される）
			ItemControllerRanking itemController = grid.GetComponent<ItemControllerRanking> ();
			if (itemController != null) {
				itemController.SetData (this.ranking.currentRankingDataType, rankingList);
			}

			//女優送りのハンドラーの送り先クラスにデータを渡す（スルー設計のため（送り先が2つ存在）、ハンドラーの送り元の方が送り先から参照される）
			InfiniteScroll itemScroll = grid.GetComponent<InfiniteScroll>();
			if (itemScroll != null) {
				// The first batch is capped at CREATE_DETAULT_ITEM_COUNT; with fewer entries than
				// that, one item is made per entry.
				itemScroll.DefaultItemCount = rankingList.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : rankingList.Count;
				itemScroll.CreatDefaultItem();
			}
			// All the work runs before this yield, inside the StartCoroutine call.
			yield return 1;
		}




	}
}
