/*
 * Feeds coin products to an InfiniteScroll. It sizes the scroll content to fit every product and
 * rebinds each reused cell to the product at its index.
 */
using Game.Common.Scroll;
using UnityEngine;
using Game.Util;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.Common.MasterEntities;
using UnityEngine.Events;

namespace Game.Main.Shop {
	[RequireComponent(typeof(InfiniteScroll))]
	public class ItemControllerCoin : UnityEngine.EventSystems.UIBehaviour, IInfiniteScrollSetup {

		private int max = 30;

		private List<MProduct> products = new List<MProduct>();

		public void SetData(List<MProduct> products)
		{
			this.products = products;
			max = products.Count;
		}

		/// <summary>
		/// Content width is ItemScale times max; for example, an ItemScale of 285 with 4 products
		/// gives 1140. max stays 30 until SetData runs.
		/// </summary>
		public void OnPostSetupItems()
		{
			var infiniteScroll = GetComponent <InfiniteScroll>();
			infiniteScroll.onUpdateItem.AddListener(OnUpdateItem);
			GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
			var rt = GetComponent <RectTransform>();
			var size = rt.sizeDelta;

			size.x = infiniteScroll.ItemScale * max;

			rt.sizeDelta = size;
      
		}

		public void OnUpdateItem (int itemCount, GameObject obj)
		{
			// Indexes outside 0 to max-1 hide the cell instead of binding it. SetData has to run
			// first, because in-range indexes read products directly.
			if (itemCount < 0 || itemCount >= max)
			{
				obj.SetActive (false);
				return;
			}

			obj.SetActive (true);

			var itemThumb = obj.GetComponentInChildren <CoinBuyThumb>();

			itemThumb.UpdateItem(products[itemCount]);
		}
	}
}
