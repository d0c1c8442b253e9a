/*
 * Shows the item shop panel with the same open animation as the coin shop. It then fills the grid
 * with category-1 shop items that are on sale at the server's current time. Each listed entry
 * pairs its shop row with its item master row, and the list goes to ItemControllerItem and
 * InfiniteScroll.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game.Main.Shop {
	public class ItemBuy :GridDisplay {

		/// <summary>
		/// 関閉じるボタン.
		/// </summary>
		public Button closeBtn;
		public GameObject grid;

		private List<GameObject> itemList = new List<GameObject>();
		private List<BELShopItemBuyInfo> itemShopList = new List<BELShopItemBuyInfo>();

		/// <summary>
		/// Shared by every ItemBuyThumb. A thumb sets it false when a purchase request starts and
		/// back to true when the request finishes.
		/// </summary>
		[HideInInspector]
		public bool isItemCanBuy = true;

		float width = 285.0f; 
		float height = 415.0f;

		public GameObject middel;

		void Awake()
		{
			middel.transform.localScale = new Vector3 (1.0f, 0.3f, 1.0f); 
		}

		void Start()
		{
			closeBtn.onClick.AddListener (CloseBtnClicked);
			middel.transform.DOScaleY (1.0f, 0.3f).OnComplete(AddItems);
		}

		void AddItems()
		{
			StartCoroutine(Init());
		}

		public IEnumerator Init()
		{
			List<MItemShop> itemShop_item = MasterData.GetMItemShopByCategory (1);
			// The time comes from the server's system info rather than the device clock.
			DateTime currentTime = DateTimeUtil.TimestampToDateTime(PlayerDataGetter.GetSystemInfo ().current_time);
			foreach (MItemShop item in itemShop_item) {
				// An empty start_at or end_at leaves that side of the window open. Both bounds are
				// inclusive, so an item whose end_at equals the current time is still listed.
				// Convert.ToDateTime throws on text it cannot parse.
				if (!string.IsNullOrEmpty (item.start_at)) {
					DateTime startTime = Convert.ToDateTime (item.start_at);
					if ( currentTime < startTime ) {
						continue;
					}
				}
				if (!string.IsNullOrEmpty (item.end_at)) {
					DateTime endTime = Convert.ToDateTime (item.end_at);
					if ( currentTime > endTime ) {
						continue;
					}
				}
				BELShopItemBuyInfo shopItemBuyInfo = new BELShopItemBuyInfo ();
				MItem mitem = MasterData.GetMItem(item.m_item_id);
				shopItemBuyInfo.id = item.id;
				shopItemBuyInfo.item = mitem;
				shopItemBuyInfo.itemShop = item;
				itemShopList.Add (shopItemBuyInfo);
			}

			SetArrowBtn(grid, itemShopList.Count, width, 3);

			ItemControllerItem itemController = grid.GetComponent<ItemControllerItem>();
			if ( itemController != null )
			{
				itemController.SetData(itemShopList);
			}

			InfiniteScroll itemScroll = grid.GetComponent<InfiniteScroll>();
			if ( itemScroll != null )
			{
				itemScroll.DefaultItemCount = itemShopList.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : itemShopList.Count;
				itemScroll.CreatDefaultItem();
			}
			yield return 1;
		}

		private void RefreshGrid()
		{
			foreach(GameObject gameObject in itemList)
			{
				Destroy(gameObject);
			}
			
			itemList.Clear();

			StartCoroutine(Init());
		}
	   
		public void CloseBtnClicked()
		{
			Destroy(this.gameObject);
		}
		
		void OnDestroy()
		{
			closeBtn.onClick.RemoveListener(CloseBtnClicked);
		}
	}
}
