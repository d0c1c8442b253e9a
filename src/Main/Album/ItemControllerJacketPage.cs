/*
 * Binds saved jacket entries to an InfiniteScrollDoubleRow. SetData takes the current character
 * group and the list, and OnPostSetupItems subscribes OnUpdateItem. Each shown slot then passes
 * the group and its PlayerAlbumJacketSave to its JacketPageItemContainer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.GlobalData;
using Game.Api.Model.PlayerSignIn;

namespace Game.Main.Album
{
    [RequireComponent(typeof(InfiniteScrollDoubleRow))]
    public class ItemControllerJacketPage : UIBehaviour, IInfiniteScrollSetup
    {
        private IList data;
        private PlayerCharacterGroup currentPlayerGroup;

        public void SetData(PlayerCharacterGroup currentPlayerGroup, object data)
        {
            this.data = data as IList;
            this.currentPlayerGroup = currentPlayerGroup;
        }

        public void OnPostSetupItems()
        {
            InfiniteScrollDoubleRow scrollView = GetComponent<InfiniteScrollDoubleRow>();
            scrollView.onUpdateItem.AddListener(OnUpdateItem);
            // Also switches the parent ScrollRect to elastic movement.
            GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
        }

        public void OnUpdateItem(int index, GameObject item)
        {
            // Indexes past the end of the list hide the slot; data must already be set through
            // SetData.
            item.SetActive(index < data.Count);
            if (item.activeSelf)
            {
                JacketPageItemContainer jacketPageItemContainer = item.GetComponent<JacketPageItemContainer>();
                jacketPageItemContainer.SetData(currentPlayerGroup, data[index] as PlayerAlbumJacketSave);
            }
        }
    }
}
