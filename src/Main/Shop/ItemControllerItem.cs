/*
 * Connects a list of shop purchase entries to an InfiniteScroll that recycles a small pool of item
 * objects. SetData has to run before OnPostSetupItems, because the content width is computed from
 * max at that point. OnUpdateItem then assigns each recycled object an index. Slots outside the
 * list are hidden. Slots inside it get their entry, together with the ItemBuy dialog under the UI
 * container when one is present.
 */
using Game.Common.Api.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Main.Shop
{
    [RequireComponent(typeof(InfiniteScroll))]
    public class ItemControllerItem : UIBehaviour, IInfiniteScrollSetup
    {

        /// <summary>
        /// Number of entries; stays 30 until SetData replaces it with the list length.
        /// </summary>
        private int max = 30;

        private List<BELShopItemBuyInfo> itemShopList = new List<BELShopItemBuyInfo>();

        public void SetData(List<BELShopItemBuyInfo> itemShopList) {
			this.itemShopList = itemShopList;
			max = itemShopList.Count;
		}

        public void OnPostSetupItems()
        {
            InfiniteScroll scroll = GetComponent<InfiniteScroll>();
            scroll.onUpdateItem.AddListener(OnUpdateItem);
            GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
            RectTransform rt = GetComponent<RectTransform>();
            Vector2 temp = rt.sizeDelta;
            // Width grows linearly with the entry count: an ItemScale of 200 and 5 entries make a
            // 1000-wide content area.
            temp.x = scroll.ItemScale * max;
            rt.sizeDelta = temp;
        }



        public void OnUpdateItem(int itemCount, GameObject obj)
        {
            // The scroll can report indexes past either end of the list; those pooled objects are
            // hidden instead of being used to read the list.
            if(itemCount < 0 || itemCount >= max)
            {
                obj.SetActive(false);
            } else
            {
                obj.SetActive(true);
                ItemBuyThumb thumb = obj.GetComponentInChildren<ItemBuyThumb>();
                // When no ItemBuy child is found, the thumbnail still gets its entry but receives
                // null for the dialog.
                Transform item = Common.Scene.SceneConstant.UIContainer.transform.FindChild("ItemBuy");
				if(item != null) {
		           thumb.UpdateItem(item.GetComponent<ItemBuy>(),itemShopList[itemCount]);
				} else {
					thumb.UpdateItem(null,itemShopList[itemCount]);
				}
            }
        }
    }
}
