/*
 * Builds the background tab of the jacket shop. Start launches Init as a coroutine. Init keeps the
 * category-2 shop master rows that are available at the current time and whose jacket material has
 * the background type. The resulting list goes to the grid's ItemControllerShopPerson and
 * InfiniteScroll, which create a capped number of recycled thumbnails. LoadData must run before
 * Start so that shopJacketDlg is already set when it is handed on. ShowItems is a separate path
 * without pooling: it destroys the earlier thumbnails and instantiates one prefab per entry.
 */
using Game.Common.Api.Model;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Scroll;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Common.Factory;
using Game.Common.Data;
using Game.Api.Model.PlayerSignIn;

using Game.Util;
using Game.Common.ConstDef;

namespace Game.Main.Shop
{
    public class ShopBackground : GridDisplay
    {
        public GameObject grid;
        public GameObject mask;

        ShopJacketDlg shopJacketDlg;

        private PlayerCharacterGroup currentPlayerCharacterGroup;

        /// <summary>
        /// Thumbnails created by ShowItems, held so that the next ShowItems call can destroy them
        /// first.
        /// </summary>
        private List<GameObject> tempList = new List<GameObject>();
        /// <summary>
        /// Filled by Init, which appends without clearing it first.
        /// </summary>
        private List<BELJacketBuyInfo> backgroundItems = new List<BELJacketBuyInfo>();
        /// <summary>
        /// Cell size passed to the GridDisplay helpers; Init uses only the width, while ShowItems
        /// uses both width and height.
        /// </summary>
        float width = 280;
        float height = 430;

        void Start()
        {
            AddItems();
        }

        public void LoadData(ShopJacketDlg shopJacketDlg, PlayerCharacterGroup currentGroup)
        {
            this.currentPlayerCharacterGroup = currentGroup;
            this.shopJacketDlg = shopJacketDlg;
        }

        private void AddItems()
        {
            StartCoroutine(Init());
        }

		public IEnumerator Init() {

            List<MItemShop> itemShop_ticket = MasterData.GetMItemShopByCategory(2);
            // Availability is judged against the time converted from the system info timestamp,
            // not against the local clock.
            DateTime currentTime = DateTimeUtil.TimestampToDateTime(PlayerDataGetter.GetSystemInfo().current_time);
            foreach (MItemShop item in itemShop_ticket)
            {
                // An empty start_at or end_at leaves that side of the window open. A row is
                // skipped only when the current time is strictly before its start or after its
                // end, so both bounds count as available.
                if (!string.IsNullOrEmpty(item.start_at))
                {
                    // A string that Convert.ToDateTime cannot parse throws here and ends the
                    // coroutine.
                    DateTime startTime = System.Convert.ToDateTime(item.start_at);
                    if (currentTime < startTime)
                    {
                        continue;
                    }
                }
                if (!string.IsNullOrEmpty(item.end_at))
                {
                    DateTime endTime = System.Convert.ToDateTime(item.end_at);
                    if (currentTime > endTime)
                    {
                        continue;
                    }
                }
                MJacketMaterial jacketMaterial = MasterData.GetMJacketMaterial(item.m_jacket_material_id);
                // Materials of every other type are dropped from this tab.
                if (jacketMaterial.type == (int)ItemType.background)
                {
                    BELJacketBuyInfo jacketBuyInfo = new BELJacketBuyInfo();
                    jacketBuyInfo.id = item.id;
                    jacketBuyInfo.itemShop = item;
                    jacketBuyInfo.jacketMaterial = jacketMaterial;
                    backgroundItems.Add(jacketBuyInfo);
                }

            }

            SetArrowBtn(grid, (int)backgroundItems.Count, width, 3);

            ItemControllerShopPerson itemController = grid.GetComponent<ItemControllerShopPerson>();
            if (itemController != null)
            {
                // The controller is optional; without it the grid receives no list.
                itemController.SetData(shopJacketDlg, backgroundItems);
            }

            InfiniteScroll itemScroll = grid.GetComponent<InfiniteScroll>();
            if (itemScroll != null)
            {
                // Caps the pooled objects: with a cap of 10, 50 entries create 10 recycled
                // objects, while 4 entries create 4.
                itemScroll.DefaultItemCount = backgroundItems.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : backgroundItems.Count;
                itemScroll.CreatDefaultItem();
            }
			// The single yield only satisfies the IEnumerator signature; all the work above runs
			// before the first frame boundary.
			yield return 1;
        }

        public IEnumerator ShowItems(List<BELJacketBuyInfo> bgItems)
        {
            // Destroying the earlier thumbnails first keeps repeated calls from piling up
            // duplicates.
            foreach (GameObject item in tempList)
            {
                Destroy(item);
            }
            tempList.Clear();
            foreach (BELJacketBuyInfo item in bgItems)
            {
                GameObject shopPersonThumb = GameObjectFactory.Create("Game/Main/Shop/Prefab/ShopPersonThumb", grid.transform);
                // Appending the id gives each instance a distinct name.
                shopPersonThumb.name += item.id.ToString();
                ShopPersonThumb shopPerson = shopPersonThumb.GetComponent<ShopPersonThumb>();
                shopPerson.SetData(shopJacketDlg, item);
                tempList.Add(shopPersonThumb);
            }
            // The grid width is set after all thumbnails exist, from the number of entries in the
            // list passed in.
            SetHorizontalContainerWidth(grid, width, height, bgItems.Count, 3);

            yield return 1;
        }
    }
}
