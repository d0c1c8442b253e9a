/*
 * Connects ticket purchase entries to an InfiniteScroll that reuses pooled TicketBuyThumb objects.
 * SetData must run first, because OnPostSetupItems sizes the content width from max and subscribes
 * OnUpdateItem to the scroll. Each visible slot then receives its entry, plus the TicketBuy dialog
 * under the UI container when that dialog exists.
 */
using Game.Common.Api.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Main.Shop
{
    [RequireComponent(typeof(InfiniteScroll))]
    public class ItemControllerTicket : UIBehaviour, IInfiniteScrollSetup
    {

        /// <summary>
        /// Holds 30 until SetData sets it to the ticket list length.
        /// </summary>
        private int max = 30;

        private List<BELShopItemBuyInfo> ticketShopList = new List<BELShopItemBuyInfo>();

        public void SetData(List<BELShopItemBuyInfo> ticketShopList) {
			this.ticketShopList = ticketShopList;
			max = ticketShopList.Count;
		}

        public void OnPostSetupItems()
        {
            InfiniteScroll scroll = GetComponent<InfiniteScroll>();
            scroll.onUpdateItem.AddListener(OnUpdateItem);
            GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
            RectTransform rt = GetComponent<RectTransform>();
            Vector2 temp = rt.sizeDelta;
            // Content width equals ItemScale times the entry count; for example, 120 times 3 gives
            // 360.
            temp.x = scroll.ItemScale * max;
            rt.sizeDelta = temp;
        }

        public void OnUpdateItem(int itemCount, GameObject obj)
        {
            // Indexes below 0 or at or past max hide the pooled object, so the list is never read
            // out of range.
            if(itemCount < 0 || itemCount >= max)
            {
                obj.SetActive(false);
            } else
            {
                obj.SetActive(true);
                TicketBuyThumb thumb = obj.GetComponentInChildren<TicketBuyThumb>();
                // When no TicketBuy child is found, the thumbnail gets null for the dialog but
                // still receives its entry.
                Transform item = Common.Scene.SceneConstant.UIContainer.transform.FindChild("TicketBuy");
				if(item != null) {
		           thumb.UpdateItem(item.GetComponent<TicketBuy>(),ticketShopList[itemCount]);
				} else {
					thumb.UpdateItem(null,ticketShopList[itemCount]);
				}
            }
        }
    }
}
