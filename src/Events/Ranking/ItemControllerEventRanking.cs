/*
 * Feeds ranking entries to a horizontal InfiniteScroll. SetData stores the event and the list and
 * sets max to the list's count. OnPostSetupItems subscribes OnUpdateItem and sizes the content
 * width. OnUpdateItem then binds each recycled item to the entry at its index.
 */
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Language;
using Game.Common.Scene;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Events.Ranking {
	[RequireComponent(typeof(InfiniteScroll))]
	public class ItemControllerEventRanking : UnityEngine.EventSystems.UIBehaviour , IInfiniteScrollSetup {

		/// <summary>
		/// Holds 30 until SetData replaces it with the number of entries.
		/// </summary>
		private int max = 30;
		private MEvents events;
		private List<EventRankingInfo> eventRankingList = new List<EventRankingInfo>() ;

		/// <summary>
		/// Sets the event and its ranking list to display.
		/// </summary>
		/// <param name="events">Event.</param>
		/// <param name="eventRankingList">Ranking list.</param>
		public void SetData(MEvents events,List<EventRankingInfo> eventRankingList) {
			this.eventRankingList = eventRankingList;
			this.events = events;
			max = eventRankingList.Count;
		}

		#region Interface Members

		public void OnPostSetupItems() {
			InfiniteScroll scroll = this.GetComponent<InfiniteScroll>() ;
			scroll.onUpdateItem.AddListener(OnUpdateItem);

			this.GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;

			RectTransform rect = this.GetComponent<RectTransform>();
			Vector2 size = rect.sizeDelta;
			// The content is as wide as all items together; for example, ItemScale 100 with 12
			// entries gives 1200.
			size.x = scroll.ItemScale * max;
			rect.sizeDelta = size;
		}



		public void OnUpdateItem(int itemCount, GameObject obj) {
			// Items whose index is outside the list are hidden rather than bound.
			if (itemCount < 0 || itemCount >= max) {
				obj.SetActive(false);
				return;
			}
			obj.SetActive(true);
			Game.Main.Ranking.EventRankingThumb eventRankingThumb = obj.GetComponentInChildren<Game.Main.Ranking.EventRankingThumb>();
			eventRankingThumb.UpdateItem(eventRankingList[itemCount],events);
		}

		#endregion

	}
}
