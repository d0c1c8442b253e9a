/*
 * Builds the shop list of jacket materials of type 3, arranged by jacket_point. After LoadData
 * stores the dialog, Start runs the Init coroutine. Init filters category 2 shop entries by the
 * is_show_shop flag and the server's current time, keeps type 3 materials, and arranges them with
 * QuickSortFunction, which calls keyValuePositionFunction to partition. It then passes the list to
 * the grid's ItemControllerShopPerson and InfiniteScroll, whose initial cell count is capped by
 * CREATE_DETAULT_ITEM_COUNT.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.Model;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.MasterEntities;
using Game.Common.Scroll;
using Game.Common.Sound;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Shop
{
	public class ShopMake : GridDisplay
	{
        public GameObject grid;

        public GameObject mask;

	    private ShopJacketDlg shopJacketDlg;

		private PlayerCharacterGroup currentPlayerCharacterGroup;

		private List<BELJacketBuyInfo> personItemsMake = new List<BELJacketBuyInfo>();

		private float width = 280f;

		private float height = 430f;

		private void Start()
		{
			AddItems();
		}

		public void LoadData(ShopJacketDlg shopJacketDlg, PlayerCharacterGroup currentGroup)
		{
			currentPlayerCharacterGroup = currentGroup;
		    this.shopJacketDlg = shopJacketDlg;
		}

		private void AddItems()
		{
			StartCoroutine(Init());
		}

        public IEnumerator Init()
		{
            var itemShops = GlobalData.MasterData.GetMItemShopByCategory(2);
            var currentTime = Game.Util.DateTimeUtil.TimestampToDateTime(PlayerDataGetter.GetSystemInfo().current_time);
            foreach (var personItem in itemShops)
            {
                // Hidden entries are dropped before the date checks.
                if (!personItem.is_show_shop) continue;
                if (!string.IsNullOrEmpty(personItem.start_at))
                {
                    var actualStart = Convert.ToDateTime(personItem.start_at);
                    if (currentTime < actualStart) continue;
                }
                if (!string.IsNullOrEmpty(personItem.end_at))
                {
                    var actualEnd = Convert.ToDateTime(personItem.end_at);
                    if (currentTime > actualEnd) continue;
                }
                // A BELJacketBuyInfo is built for every entry that passes the filters, but only
                // those whose jacket material has type 3 are kept.
                var jacket = GlobalData.MasterData.GetMJacketMaterial(personItem.m_jacket_material_id);
                var buyInfo = new BELJacketBuyInfo();
                buyInfo.id = personItem.id;
                buyInfo.itemShop = personItem;
                buyInfo.jacketMaterial = jacket;
                if (jacket.type == 3)
                {
                    personItemsMake.Add(buyInfo);
                }
            }

            // On an empty list hight is -1, so low < hight fails and nothing happens; with one
            // item 0 < 0 fails as well.
            QuickSortFunction(personItemsMake, 0, personItemsMake.Count - 1); 

            SetArrowBtn(grid, personItemsMake.Count, width, 3);
		    var itemController = grid.GetComponent<ItemControllerShopPerson>();
		    if (itemController != null)
		    {
		        itemController.SetData(this.shopJacketDlg, personItemsMake);
		    }
		    var itemScroll = grid.GetComponent<InfiniteScroll>();
			if (itemScroll != null)
			{
				itemScroll.DefaultItemCount = personItemsMake.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : personItemsMake.Count;
				itemScroll.CreatDefaultItem();
			}
			yield return 1;
		}

		/// <summary>
		/// Recursive partition sort over the inclusive range low..hight. An exception from the
		/// partition at this level is swallowed, and both sub-ranges are left as they are.
		/// </summary>
		private static void QuickSortFunction(List<BELJacketBuyInfo> arr, int low, int hight)
		{
			try {
				if (low < hight)
				{
					var kkv = keyValuePositionFunction(arr, low, hight);
					QuickSortFunction(arr, low, kkv - 1);
					QuickSortFunction(arr, kkv + 1, hight);
				}
			} catch (Exception) {
				return;
			}
		}

		private static int keyValuePositionFunction(List<BELJacketBuyInfo> arr, int low, int hight)
		{
			var first = low;
			var last = hight;

			// The first element is the pivot. first moves right past items whose jacket_point is
			// not above the pivot's, and last moves left past items above it. Mismatched pairs are
			// swapped until the two indexes meet.
			var key = arr[low];
			var k = new BELJacketBuyInfo ();
			while (first < last)
			{
				while (first < last && arr[first].jacketMaterial.jacket_point <= key.jacketMaterial.jacket_point)
					++first;
				while (first < last && arr[last].jacketMaterial.jacket_point > key.jacketMaterial.jacket_point)
					--last;
				if (first < last)
				{
					k = arr[first];
					arr[first] = arr[last];
					arr[last] = k;
				}
			}

			// Where the scans met, the pivot goes one slot left if that element's point is higher,
			// otherwise into that slot. E.g. points [5,3,8]: first stops at index 2, and 5 < 8, so
			// the list becomes [3,5,8] and 1 is returned. For [5,3,1] it becomes [1,3,5] and 2 is
			// returned.
			k = key;
			if (k.jacketMaterial.jacket_point < arr[last].jacketMaterial.jacket_point)
			{
				arr[low] = arr[last - 1];
				arr[last - 1] = k;
				return last - 1;
			}

			arr[low] = arr[last];
			arr[last] = k;
			return last;
		}
	}
}
