/*
 * Connects jacket-material entries to an InfiniteScroll of ShopPersonThumb items and passes the
 * owning ShopJacketDlg along to each thumbnail. SetData, which sets the dialog, the list and max,
 * must come before OnPostSetupItems, which sizes the content width from max and subscribes
 * OnUpdateItem to the scroll.
 */
using Game.Common.Api.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Main.Shop
{
    [RequireComponent(typeof(InfiniteScroll))]
    public class ItemControllerShopPerson : UIBehaviour, IInfiniteScrollSetup
    {
        ShopJacketDlg shopJacketDlg;

        /// <summary>
        /// Default of 30 applies only until SetData sets it to the list length.
        /// </summary>
        private int max = 30;

        private List<BELJacketBuyInfo> personItems = new List<BELJacketBuyInfo>();

        public void SetData(ShopJacketDlg shopJacketDlg, List<BELJacketBuyInfo> personItems) {
            this.personItems = personItems;
			this.shopJacketDlg = shopJacketDlg;
			max = personItems.Count;
		}

        public void OnPostSetupItems()
        {
            InfiniteScroll scroll = GetComponent<InfiniteScroll>();
            scroll.onUpdateItem.AddListener(OnUpdateItem);
            GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
            RectTransform rt = GetComponent<RectTransform>();
            Vector2 temp = rt.sizeDelta;
            // For example, an ItemScale of 150 and 4 entries give a content width of 600.
            temp.x = scroll.ItemScale * max;
            rt.sizeDelta = temp;
        }

        public void OnUpdateItem(int itemCount, GameObject obj)
        {
            // Out-of-range indexes produced at the scroll ends turn the recycled object off
            // instead of reading the list.
            if(itemCount < 0 || itemCount >= max)
            {
                obj.SetActive(false);
            } else
            {
                obj.SetActive(true);
                ShopPersonThumb thumb = obj.GetComponentInChildren<ShopPersonThumb>();
				thumb.UpdateItem(shopJacketDlg,personItems[itemCount]);
            }
        }
    }
}
