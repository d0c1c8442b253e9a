/*
 * Feeds scenario entries into the thumbs of an InfiniteScrollDoubleRow. The owning page supplies
 * the list and tab type through SetData and sets the click delegate. OnPostSetupItems subscribes
 * OnUpdateItem, which binds each slot to its entry, and the thumb then works out its own
 * read-count badge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.GlobalData;

namespace Game.Main.Album
{

    [RequireComponent(typeof(InfiniteScrollDoubleRow))]
    public class ItemControllerScenarioPage : UIBehaviour, IInfiniteScrollSetup
    {
        private IList data;
        private AlbumTabType albumTabType;
        private ScenarioPage scenarioPage;
        public AlbumThumb.AlbumThumbClick AlbumInfoItemClick;

        public void SetData(ScenarioPage scenarioPage, AlbumTabType albumTabType, object data)
        {
            this.data = data as IList;
            this.scenarioPage = scenarioPage;
            this.albumTabType = albumTabType;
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
            // Slots at or past data.Count are hidden; SetData must have run before the first
            // update.
            item.SetActive(index < data.Count);
            if (item.activeSelf)
            {
                AlbumThumb albumThumb = item.GetComponent<AlbumThumb>();
                // The tab type is set first so the thumb takes its scenario branch, which includes
                // the badge.
                albumThumb.albumTabType = albumTabType;
                albumThumb.AlbumInfoItemClick = AlbumInfoItemClick;
                albumThumb.SetData(data[index] as BELAlbumScenarioInfo);
            }
        }
    }
}
