/*
 * Shows the ticket purchase window. The middle panel grows from 30% to full height over 0.3
 * seconds. Only when that tween completes does Init collect the category-3 shop entries that are
 * on sale at the server's current time. Init then hands those entries to the grid's ticket
 * controller and infinite scroll.
 */
using System.Linq;
using Game.Common.Module;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.ConstDef;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Api.Model;
using Game.Common.Api.BusinessEntities;
using Game.Common.Scroll;
using Game.Common.Factory;
using Game.Common.Scene;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace Game.Main.Shop
{
	public class TicketBuy : GridDisplay
	{
		public Button closeBtn;
		public GameObject grid;
		public GameObject middel;
		[HideInInspector]
		public bool isItemCanBuy = true;
		/// <summary>
		/// Init appends to this list without clearing it, so each run adds the on-sale entries
		/// again.
		/// </summary>
		private List<GameObject> itemList = new List<GameObject> ();
		private List<BELShopItemBuyInfo> ticketShopList = new List<BELShopItemBuyInfo> ();
		private float width = 285f;
		private float height = 415f;

		private void Awake ()
		{
			middel.transform.localScale = new Vector3 (1, 0.3f, 1);
		}

		private void Start ()
		{
			closeBtn.onClick.AddListener (CloseBtnClicked);
			middel.transform.DOScaleY (1, 0.3f).OnComplete (AddItems);
		}

		private void AddItems ()
		{
			StartCoroutine (Init ());
		}

		public IEnumerator Init ()
		{
			List<MItemShop> itemShop_ticket = MasterData.GetMItemShopByCategory (3);
			DateTime currentTime = Util.DateTimeUtil.TimestampToDateTime (PlayerDataGetter.GetSystemInfo ().current_time);

			foreach (MItemShop item in itemShop_ticket) {
				// An empty start or end leaves that side of the window open. Both bounds are
				// inclusive, so an item whose start equals the current time is shown. A date
				// string that Convert.ToDateTime cannot parse throws and stops the coroutine.
				if (!string.IsNullOrEmpty (item.start_at)) {
					DateTime startTime = Convert.ToDateTime (item.start_at);
					if (currentTime < startTime)
						continue;
				}
				if (!string.IsNullOrEmpty (item.end_at)) {
					DateTime endTime = Convert.ToDateTime (item.end_at);
					if (currentTime > endTime)
						continue;
				}
				BELShopItemBuyInfo shopItemBuyInfo = new BELShopItemBuyInfo ();
				MItem mitem = MasterData.GetMItem (item.m_item_id);
				shopItemBuyInfo.id = item.id;
				shopItemBuyInfo.item = mitem;
				shopItemBuyInfo.itemShop = item;
                ticketShopList.Add(shopItemBuyInfo);
			}

            SetArrowBtn(grid, ticketShopList.Count, width, 3);


            ItemControllerTicket itemController = grid.GetComponent<ItemControllerTicket>();
            if (itemController != null)
			{
				itemController.SetData(ticketShopList);
			}
           
			InfiniteScroll itemScroll = grid.GetComponent<InfiniteScroll>();
			if (itemScroll != null) {
				// The scroll pre-creates the smaller of the entry count and the constant, so 2
				// entries give 2 items whenever the constant is larger.
				itemScroll.DefaultItemCount = ticketShopList.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : ticketShopList.Count;
				itemScroll.CreatDefaultItem();
			}

            yield return 1;
        }

		public void CloseBtnClicked ()
		{
			Destroy (gameObject);
		}

		private void OnDestroy ()
		{
			closeBtn.onClick.RemoveListener (CloseBtnClicked);
		}
	}
}
