/*
 * Feeds jacket material items to an InfiniteScrollDoubleRow and binds each visible row to the page
 * that supplied the data. Each SetData overload stores the list, the shared in-use serial list,
 * the character and the calling page. OnUpdateItem checks the card page first, then the scene
 * page, and otherwise uses the storage page, so an earlier reference wins if more than one has
 * been set. OnPostSetupItems subscribes OnUpdateItem to the scroll and makes the parent ScrollRect
 * elastic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


using Game.Events.Jacket;
using Game.Main.Jacket;
using Game.Common.Api.Model;

namespace Game.Main.Jacket
{
    /// <summary>
    /// Unity adds an InfiniteScrollDoubleRow to this GameObject if none is present, which
    /// GetComponent in OnPostSetupItems relies on.
    /// </summary>
    [RequireComponent(typeof(InfiniteScrollDoubleRow))]
    public class ItemControllerEventCardPage : UIBehaviour, IInfiniteScrollSetup
    {
        /// <summary>
        /// Set with an as cast, so data that is not an IList is stored as null.
        /// </summary>
        IList data;
        private EventCardPage eventCardPage;
        private EventScenePage eventScenePage;
        private EventStoragePage eventStoryPage;
        private List<int> jacketInUsingList;
        private BELEventPlayerCharacter eventCharacter;

        public void SetData(EventCardPage eventCardPage, object data , List<int> jacketInUsingList , BELEventPlayerCharacter eventCharacter)
        {
            this.data = data as IList;
            this.eventCardPage = eventCardPage;
            this.jacketInUsingList = jacketInUsingList;
            this.eventCharacter = eventCharacter;
        }

        public void SetData(EventScenePage eventScenePage, object data, List<int> jacketInUsingList, BELEventPlayerCharacter eventCharacter)
        {
            this.data = data as IList;
            this.eventScenePage = eventScenePage;
            this.jacketInUsingList = jacketInUsingList;
            this.eventCharacter = eventCharacter;
        }

        public void SetData(EventStoragePage eventStoryPage, object data, List<int> jacketInUsingList, BELEventPlayerCharacter eventCharacter)
        {
            this.data = data as IList;
            this.eventStoryPage = eventStoryPage;
            this.jacketInUsingList = jacketInUsingList;
            this.eventCharacter = eventCharacter;
        }

        public void OnPostSetupItems()
        {
            InfiniteScrollDoubleRow infiniteScroll = GetComponent<InfiniteScrollDoubleRow>();
            infiniteScroll.onUpdateItem.AddListener(OnUpdateItem);
            // Looks up the ScrollRect on this object or an ancestor.
            GetComponentInParent<UnityEngine.UI.ScrollRect>().movementType = UnityEngine.UI.ScrollRect.MovementType.Elastic;
        }

        public void OnUpdateItem(int index, GameObject item)
        {
            // Rows past the end of the list are hidden, not removed; for example, with 5 items,
            // the rows with index 5 and above stay inactive.
            item.SetActive(index < data.Count);
            if (item.activeSelf)
            {
                JacketMakingThumb1 jacketMakingThumb1 = item.GetComponent<JacketMakingThumb1>();
                if(eventCardPage != null)
                {
                    jacketMakingThumb1.jacketMakingThumbClick = eventCardPage.JacketMakingThumbClick;
                    jacketMakingThumb1.jacketMakingThumbPress = eventCardPage.JacketMakingThumbPress;
                }else if(eventScenePage != null)
                {
                    jacketMakingThumb1.jacketMakingThumbClick = eventScenePage.JacketMakingThumbClick;
                    jacketMakingThumb1.jacketMakingThumbPress = eventScenePage.JacketMakingThumbPress;
                }else
                {
                    jacketMakingThumb1.jacketMakingThumbPress = eventStoryPage.JacketMakingThumbPress;
                }
                
                // Each thumb receives the shared in-use list and the character along with its
                // item.
                jacketMakingThumb1.SetData(data[index] as BELPlayerItem, jacketInUsingList, null,null ,this.eventCharacter);
                // EventScenePage.JacketMakingThumbClick uses this name, jacketMakingThumb_
                // followed by the serial, to find rows under grid.
                item.name = "jacketMakingThumb_" + (data[index] as BELPlayerItem).serialNum;
            }
        }
    }
}
