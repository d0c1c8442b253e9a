/*
 * Feeds VoteRanking rows into the recycled item objects of the InfiniteScroll on the same
 * GameObject. SetData stores the rows and sets max to their count. OnPostSetupItems subscribes to
 * item updates, makes the parent scroll elastic and widens the content to fit max items, so
 * SetData must run first or the width uses the default of 30.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game.Api.Model.PlayerSignIn;
using Game.Common.GlobalData;

namespace Game.Main.Ranking
{
	/////////////////////////////////////////////////////////////////////////////
	/// \class ItemControllerRankingVote
	/// \brief 投票ランキングの表示を行うクラス
	[RequireComponent(typeof(InfiniteScroll))]
	public class ItemControllerRankingVote : UIBehaviour, IInfiniteScrollSetup
	{
		/// <summary>
		/// ランキングタイプ
		/// </summary>
		RankingDataType rankingType;
		// リストの最大数
		int max = 30;
		// ランキングユーザーリスト
		List<VoteRanking> voteRankingList = new List<VoteRanking>();

		public void SetData(RankingDataType rankingType, List<VoteRanking> voteRankingList)
		{
			this.voteRankingList = voteRankingList;
			this.rankingType = rankingType;
			max = voteRankingList.Count;
		}

		/// <summary>
		/// メソッド
		/// </summary>
		public void OnPostSetupItems()
		{
			InfiniteScroll infinite = GetComponent<InfiniteScroll>();
			infinite.onUpdateItem.AddListener(OnUpdateItem);

			//NOTE InfiniteScrollのスクロール設定を変え忘れたりするとよくズレる
			GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;

			RectTransform rectTransform = GetComponent<RectTransform>();
			var size = rectTransform.sizeDelta;
			// The content width is item size times row count; for example, ItemScale 100 with 8
			// rows gives 800.
			size.x = infinite.ItemScale * max;
			rectTransform.sizeDelta = size;
		}

		/// <summary>
		/// メソッド
		/// </summary>
		/// <param name="itemCount"></param>
		/// <param name="obj"></param>
		public void OnUpdateItem(int itemCount, GameObject obj)
		{
			// Recycled objects whose index falls outside 0 to max - 1 are hidden; the others are
			// filled through UpdateVoteItem.
			if (itemCount < 0 || itemCount >= max)
			{
				obj.SetActive(false);
			}
			else
			{
				obj.SetActive(true);

				RankingThumb thumb = obj.GetComponentInChildren<RankingThumb>();
				thumb.UpdateVoteItem(rankingType, voteRankingList[itemCount]);
			}
		}
	}
}
