/*
 * Feeds present message data into an infinite scroll list. SetData stores the list,
 * OnPostSetupItems sizes the content to fit every entry and subscribes to item updates, and
 * OnUpdateItem fills or hides each recycled slot.
 */
using Game.Api.Model.PlayerSignIn;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Main.Present
{
    [RequireComponent(typeof(InfiniteScroll))]
    public class ItemControllerPresent : UIBehaviour, IInfiniteScrollSetup
    {
        private PresentBoxTemp present;
        /// <summary>
        /// Number of entries; it stays 30 until SetData replaces it with the list count.
        /// </summary>
        private int max = 30;

        List<MessageBox> messageBoxList = new List<MessageBox>();

        public void SetData(PresentBoxTemp present, List<MessageBox> messageBoxList)
        {
            this.messageBoxList = messageBoxList;
            this.present = present;
            this.max = messageBoxList.Count;
        }

        public void OnPostSetupItems()
        {
            var current = GetComponent<InfiniteScroll>();
            current.onUpdateItem.AddListener(OnUpdateItem);
            GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
            var rectTransform = GetComponent<RectTransform>();
            var sizeDelta = rectTransform.sizeDelta;
            // Content width is slot size times entry count. For example, 10 entries with an
            // ItemScale of 120 give a width of 1200.
            sizeDelta.x = current.ItemScale * max;
            rectTransform.sizeDelta = sizeDelta;
        }



        public void OnUpdateItem(int itemCount, GameObject obj)
        {


            // Recycled slots whose index falls outside 0 to max-1 are hidden instead of filled.
            if (itemCount < 0 || itemCount >= this.max)
            {
                obj.SetActive(false);

                return;
            }

            obj.SetActive(true);

            var item = obj.GetComponentInChildren<PresentItemScript>();
            item.UpdateItem(this.present, messageBoxList[itemCount]);
        }

    }
}
