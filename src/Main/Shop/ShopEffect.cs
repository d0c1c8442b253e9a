/*
 * Builds the effect tab of the jacket shop. Start launches Init as a coroutine. Init scans the
 * category-2 shop master rows, drops those outside their start/end window at the current time, and
 * keeps those whose jacket material has the effect type. That list is given to the grid's
 * ItemControllerShopPerson, and the InfiniteScroll creates up to a capped number of recycled
 * thumbnails. LoadData must run before Start so the owning dialog reaches the controller.
 * ShowItems is an alternative path without pooling that rebuilds one thumbnail per entry.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Scroll;
using Game.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Main.Shop
{
    public class ShopEffect : GridDisplay
    {
        public GameObject grid;
        public GameObject mask;

        ShopJacketDlg shopJacketDlg;

        private PlayerCharacterGroup currentPlayerCharacterGroup;

        /// <summary>
        /// Instances from the last ShowItems call, destroyed at the start of the next one.
        /// </summary>
        private List<GameObject> tempList = new List<GameObject>();
        /// <summary>
        /// Init adds to this list without clearing it.
        /// </summary>
        private List<BELJacketBuyInfo> effectItems = new List<BELJacketBuyInfo>();
        /// <summary>
        /// Cell dimensions for the GridDisplay helpers; Init passes only the width, while ShowItems
        /// passes both.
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
            // The current time comes from the system info timestamp, so the device clock plays no
            // part in availability.
            DateTime currentTime = DateTimeUtil.TimestampToDateTime(PlayerDataGetter.GetSystemInfo().current_time);
            foreach (MItemShop item in itemShop_ticket)
            {
                // A missing start_at or end_at means no bound on that side. A row is excluded only
                // when the current time falls strictly outside its window.
                if (!string.IsNullOrEmpty(item.start_at))
                {
                    // An unparseable date string makes Convert.ToDateTime throw, which stops the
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
                // Only materials of the effect type are kept; all other types are skipped here.
                if (jacketMaterial.type == (int)ItemType.effect)
                {
                    BELJacketBuyInfo jacketBuyInfo = new BELJacketBuyInfo();
                    jacketBuyInfo.id = item.id;
                    jacketBuyInfo.itemShop = item;
                    jacketBuyInfo.jacketMaterial = jacketMaterial;
                    effectItems.Add(jacketBuyInfo);
                }

            }

            SetArrowBtn(grid, (int)effectItems.Count, width, 3);

            ItemControllerShopPerson itemController = grid.GetComponent<ItemControllerShopPerson>();
            if (itemController != null)
            {
                itemController.SetData(shopJacketDlg, effectItems);
            }

            InfiniteScroll itemScroll = grid.GetComponent<InfiniteScroll>();
            if (itemScroll != null)
            {
                // Takes the smaller of the entry count and the cap: with a cap of 10, 3 entries
                // create 3 objects and 40 entries create 10.
                itemScroll.DefaultItemCount = effectItems.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : effectItems.Count;
                itemScroll.CreatDefaultItem();
            }
			// A single yield so that the method is a valid coroutine; everything before it runs in
			// one step.
			yield return 1;
        }

        public IEnumerator ShowItems(List<BELJacketBuyInfo> efItems)
        {
            // Clearing the old thumbnails first means that calling ShowItems twice does not
            // duplicate them.
            foreach (GameObject item in tempList)
            {
                Destroy(item);
            }
            tempList.Clear();
            foreach (BELJacketBuyInfo item in efItems)
            {
                GameObject shopPersonThumb = GameObjectFactory.Create("Game/Main/Shop/Prefab/ShopPersonThumb", grid.transform);
                // The id suffix makes each instance name unique.
                shopPersonThumb.name += item.id.ToString();
                ShopPersonThumb shopPerson = shopPersonThumb.GetComponent<ShopPersonThumb>();
                shopPerson.SetData(shopJacketDlg, item);
                tempList.Add(shopPersonThumb);
            }
            // The container width is set once every thumbnail has been added, sized by the number
            // of entries passed in.
            SetHorizontalContainerWidth(grid, width, height, efItems.Count, 3);

            yield return 1;
        }
    }
}
