/*
 * Builds the horizontally scrolling list of logo jackets in the shop. LoadData supplies the dialog
 * reference and must run before Unity calls Start, which launches the Init coroutine. Init reads
 * category 2 shop master entries, keeps those whose sale window contains the server's current time
 * and whose jacket material has type 1, and hands the result to the grid's
 * ItemControllerShopPerson and InfiniteScroll. ShowItems is a separate path that rebuilds
 * thumbnails directly from a given list and tracks them in tempList so the next call can destroy
 * them.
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
	public class ShopLogo : GridDisplay
	{
        public GameObject grid;

        public GameObject mask;

	    private ShopJacketDlg shopJacketDlg;

		private PlayerCharacterGroup currentPlayerCharacterGroup;

		/// <summary>
		/// Thumbnails created by ShowItems, kept so the next ShowItems call can destroy them before
		/// building new ones.
		/// </summary>
		private List<GameObject> tempList = new List<GameObject>();

		/// <summary>
		/// Filled by Init and passed to the grid's item controller.
		/// </summary>
		private List<BELJacketBuyInfo> logoItems = new List<BELJacketBuyInfo>();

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

        /// <summary>
        /// The whole body runs synchronously inside StartCoroutine up to the yield, so the list and
        /// scroll cells are ready when Start returns.
        /// </summary>
        public IEnumerator Init()
		{
		    var itemShops = GlobalData.MasterData.GetMItemShopByCategory(2);
		    var currentTime = Game.Util.DateTimeUtil.TimestampToDateTime(PlayerDataGetter.GetSystemInfo().current_time);
            foreach (var logoItem in itemShops)
            {
                // An empty start_at or end_at leaves that side of the window open;
                // Convert.ToDateTime parses with the current culture, and a malformed string
                // throws and ends the coroutine.
                if (!string.IsNullOrEmpty(logoItem.start_at))
                {
                    var actualStart = Convert.ToDateTime(logoItem.start_at);
                    if (currentTime < actualStart) continue;
                }
                if (!string.IsNullOrEmpty(logoItem.end_at))
                {
                    var actualEnd = Convert.ToDateTime(logoItem.end_at);
                    if (currentTime > actualEnd) continue;
                }
                var jacket = GlobalData.MasterData.GetMJacketMaterial(logoItem.m_jacket_material_id);
                if (jacket.type == 1)
                {
                    var buyInfo = new BELJacketBuyInfo();
                    buyInfo.id = logoItem.id;
                    buyInfo.itemShop = logoItem;
                    buyInfo.jacketMaterial = jacket;
                    logoItems.Add(buyInfo);
                }
            }
		    
			SetArrowBtn(grid, logoItems.Count, width, 3);
            var itemController = grid.GetComponent<ItemControllerShopPerson>();
            if (itemController != null)
            {
                itemController.SetData(this.shopJacketDlg, logoItems);
            }
            var itemScroll = grid.GetComponent<InfiniteScroll>();
            if (itemScroll != null)
            {
                // Creates at most CREATE_DETAULT_ITEM_COUNT cells up front: with a limit of 10, 25
                // items give 10 cells, while 4 items give 4.
                itemScroll.DefaultItemCount = logoItems.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : logoItems.Count;
                itemScroll.CreatDefaultItem();
            }
			yield return 1;
		}

		public IEnumerator ShowItems(List<BELJacketBuyInfo>lgItems)
		{
            // Destroy takes effect at the end of the frame, so old thumbnails stay under grid for
            // the rest of this frame; clearing tempList keeps them from being destroyed twice.
            foreach (GameObject item in tempList)
			{
				Destroy(item);
			}
			tempList.Clear();
			foreach (BELJacketBuyInfo item in lgItems)
			{
			    var gameObject = GameObjectFactory.Create("Game/Main/Shop/Prefab/ShopPersonThumb", grid.transform);
                // The item id is appended to the created object's name, so id 42 adds "42" and
                // each thumbnail's name can be told apart.
                gameObject.name = gameObject.name + item.id.ToString();
                ShopPersonThumb component = gameObject.GetComponent<ShopPersonThumb>();
				component.SetData(shopJacketDlg,item);
				tempList.Add(gameObject);
			}
			SetHorizontalContainerWidth(grid, width, height, lgItems.Count, 3);
			yield return 1;
		}
	}
}
