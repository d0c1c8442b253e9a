/*
 * Lists the total fan ranking in a scrolling grid. LoadData stores the Ranking page and starts
 * GenerateGrid, which copies the total ranking dictionary into a list and hands it to the grid's
 * ItemControllerRanking and InfiniteScroll. Separately, Start enables the page's canClick after
 * half a second, and RankingThumb checks that flag before opening a fan detail.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MyJacketImage;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.Main.Jacket;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
namespace Game.Main.Ranking
{
	public class RankingTotal : GridDisplay
	{
		public GameObject grid;
		private Ranking ranking;
		private List<GameObject> tempList = new List<GameObject>();
		private float width = 320f;
		private float height = 380f;
		private void Start()
		{
			// SetCanClick reads this.ranking, so LoadData must run within 0.5 s of Start.
			base.Invoke("SetCanClick", 0.5f);
		}
		private void SetCanClick()
		{
			this.ranking.canClick = true;
		}
		public void LoadData(Ranking ranking)
		{
			this.ranking = ranking;
			base.StartCoroutine(this.GenerateGrid());
		}
		private IEnumerator GenerateGrid()
		{
			List<RankingList> rankingList = new List<RankingList>();
			Dictionary<int, RankingList> totalRanking = PlayerDataGetter.GetTotalRankingDictionary();
			foreach (KeyValuePair<int, RankingList> entry in totalRanking)
			{
				rankingList.Add(entry.Value);
			}
			base.SetArrowBtn(this.grid, rankingList.Count, this.width, 3);
			ItemControllerRanking itemController = this.grid.GetComponent<ItemControllerRanking>();
			if (itemController != null)
			{
				itemController.SetData(this.ranking.currentRankingDataType, rankingList);
			}
			InfiniteScroll itemScroll = this.grid.GetComponent<InfiniteScroll>();
			if (itemScroll != null)
			{
				// Creates at most CREATE_DETAULT_ITEM_COUNT items up front; a list shorter than
				// that creates one item per entry.
				itemScroll.DefaultItemCount = ((rankingList.Count <= Constants.CREATE_DETAULT_ITEM_COUNT) ? rankingList.Count : Constants.CREATE_DETAULT_ITEM_COUNT);
				itemScroll.CreatDefaultItem();
			}
			yield return 1;
			yield break;
		}
	}
}
