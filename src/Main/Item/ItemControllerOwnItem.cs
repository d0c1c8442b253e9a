/*
 * Feeds the owned-item list to the InfiniteScroll. SetData stores the list and its length as max.
 * OnPostSetupItems hooks OnUpdateItem and sizes the content to fit max items. Each update then
 * binds one cell to the item at its index, or hides the cell when the index is out of range.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Common.Api.Model;
using System.Collections.Generic;
using Game.Common.Scene;

namespace Game.Main.Item
{
	[RequireComponent(typeof(InfiniteScroll))]
	public class ItemControllerOwnItem : UIBehaviour, IInfiniteScrollSetup
	{
		private int max = 30;
		private List<BELPlayerItem> ownPlayerItem = new List<BELPlayerItem>();
	
		public void SetData(List<BELPlayerItem> ownPlayerItem)
		{
			
			this.ownPlayerItem = ownPlayerItem;
			max = ownPlayerItem.Count;
		}

		public void OnPostSetupItems()
		{
			var scroll = GetComponent<InfiniteScroll>();

			scroll.onUpdateItem.AddListener(OnUpdateItem);

			GetComponentInParent<UnityEngine.UI.ScrollRect>().movementType = UnityEngine.UI.ScrollRect.MovementType.Clamped;
			RectTransform rectTransform  = GetComponent<RectTransform>();
			Vector2 sizeDelta = rectTransform.sizeDelta;
			// Width is one item step times the item count. For example, ItemScale 285 with 4 items
			// gives 1140.
			sizeDelta.x = scroll.ItemScale * max;
			rectTransform.sizeDelta = sizeDelta;
		}

		public void OnUpdateItem(int itemCount, GameObject obj)
		{
			if (itemCount < 0 || itemCount >= max)
			{
				obj.SetActive(false);
				return;
			}
				
			obj.SetActive(true);
			ItemThumb itemThumb = obj.GetComponentInChildren<ItemThumb>();
			itemThumb.UpdateItem(ownPlayerItem[itemCount]);
		}
	}
}
