/*
 * Drives the CG tab of the album. SetData loads a CG list for a character and album type from
 * BELLocalPlayerData. Init runs from Start and again from each of the trunk, event and ending
 * handlers; it sets the arrow buttons and hands the list to the grid's ItemControllerEventPage and
 * InfiniteScrollDoubleRow. Clicking a thumb stores it as selectedThumb and opens a confirm popup,
 * whose Yes callback opens a PhotoView with the detail images and lines of that CG. SetData must
 * run before Start, because Init reads cgInfoList.Count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.GlobalData;
using System.Collections.Generic;
using Game.Common.Assetbundle;
using System;
using Game.Common.Popup;
using Game.Common.Language;
using DG.Tweening;
using System.Linq;
using Game.Common.Scroll;
using Game.Common.PhotoMusicView;
using Game.Common.Delegate;
using Game.Common.Api;
using Game.Common.Factory;
using Game.Common.Scene;

namespace Game.Main.Album
{
    public class EventPage : GridScroll
    {
        public MCharacter character;
        private int characterId;

        List<BELAlbumCgInfo> cgInfoList;
        private AlbumType albumType;
        AlbumThumb selectedThumb;

        public List<GameObject> itemList = new List<GameObject>();

        int itemWidth = 323;
        int itemSpace = 10;
        /// <summary>
        /// These three values are passed to SetArrowBtn together with the list length.
        /// </summary>
        int scrollCount = 3;//一行x列

        void Start()
        {
            leftArrow.onClick.AddListener(LeftArrowClicked);
            rightArrow.onClick.AddListener(RightArrowClicked);
            StartCoroutine(Init());
        }
        public void SetData(MCharacter character)
        {
            this.character = character;
            // A null character maps to id 0 for the list lookup.
            this.characterId = character == null ? 0 : character.id;
            albumType = AlbumType.trunk;
            // The trunk list is fetched with true as the last argument; the event and ending lists
            // use false.
            cgInfoList = BELLocalPlayerData.GetAlbumCgByType(albumType, characterId, true);
        }

        public IEnumerator Init()
        {
            SetArrowBtn(cgInfoList.Count, itemWidth, itemSpace, scrollCount);

            ItemControllerEventPage controller = grid.GetComponent<ItemControllerEventPage>();
            if (controller != null)
            {
                // The click delegate is set before SetData, so every thumb updated afterwards
                // receives it.
                controller.AlbumInfoItemClick = AlbumThumbItemClick;
                controller.SetData(this, AlbumTabType.cg, cgInfoList);
            }
            InfiniteScrollDoubleRow scrollView = grid.GetComponent<InfiniteScrollDoubleRow>();
            if (scrollView != null)
            {
                scrollView.SetData(cgInfoList);
            }
            // All work happens before this yield, so the list is in place in the same frame that
            // StartCoroutine is called.
            yield return 1;
        }

        public void AlbumThumbItemClick(AlbumThumb albumThumb)
        {
            // Kept so that ConfirmCallBack, which runs later from the popup, knows which CG to
            // show.
            selectedThumb = albumThumb;
            string title = albumThumb.albumItem.characterName;
            string content = "Game/Main/Album/Prefab/AlbumDetailConfirmDlg";
            GameObject confirmDlg;
            List<ConfirmButton> confirmButtons = new List<ConfirmButton>();
            confirmButtons.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.VIEW, ConfirmCallBack, true, true));
            confirmButtons.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, null, true, true));
            confirmDlg = PopupDlgController.Popup(title, content, confirmButtons, true);
            // The dialog content must contain an AlbumDlg; it is filled with the selected CG
            // entry.
            AlbumDlg albumDlg = confirmDlg.GetComponentInChildren<AlbumDlg>();
            albumDlg.SetData(albumThumb.albumItem);
        }
        public void ConfirmCallBack()
        {
            // Created under the shared UI container, then filled with the selected CG's pages and
            // voice.
            GameObject go = GameObjectFactory.Create("Game/Common/Prefab/PhotoView", SceneConstant.UIContainer.transform);
            PhotoView photoView = go.GetComponent<PhotoView>();
            photoView.SetData(GetCGInfoDetailList());
        }

        public void TrunkCgClickHandler()
        {
            albumType = AlbumType.trunk;
            cgInfoList = BELLocalPlayerData.GetAlbumCgByType(albumType, characterId, true);
            // Each tab switch replaces cgInfoList and reruns Init, which resets the arrows and
            // feeds the new list to the controller and scroll view.
            StartCoroutine(Init());
        }
        public void EventCgClickHandler()
        {
            albumType = AlbumType.events;
            cgInfoList = BELLocalPlayerData.GetAlbumCgByType(albumType, characterId, false);
            StartCoroutine(Init());
        }
        public void EndingCgClickHandler()
        {
            albumType = AlbumType.ending;
            cgInfoList = BELLocalPlayerData.GetAlbumCgByType(albumType, characterId, false);
            StartCoroutine(Init());
        }

        void DestroyList()
        {
            foreach (GameObject item in itemList)
            {
                Destroy(item);
            }
            itemList.Clear();
        }

        private BELCGPhotoView GetCGInfoDetailList()
        {
            BELCGPhotoView photoView = new BELCGPhotoView();
            List<PhotoData> listphotoData = new List<PhotoData>();
            List<MCGDetail> mCGDetailsb = new List<MCGDetail>();

            BELAlbumCgInfo albumCG = selectedThumb.albumItem;

            // Every CG detail in master data is scanned, and only rows whose m_cg_id equals the
            // selected CG id are kept. A CG with no details therefore yields an empty photo list.
            Hashtable hb = MasterData.cgDetailHb;
            foreach (DictionaryEntry item in hb)
            {
                MCGDetail cgDetailInfo = item.Value as MCGDetail;

                if (cgDetailInfo.m_cg_id != selectedThumb.albumItem.id)
                {
                    continue;
                }
                else
                {
                    mCGDetailsb.Add(cgDetailInfo);
                }
            }
            // Hashtable enumeration order is not defined, so the matches are sorted with
            // MCGDetail's own comparison to give a fixed page order.
            mCGDetailsb.Sort();
            foreach (MCGDetail item in mCGDetailsb)
            {
                listphotoData.Add(new PhotoData(item.image_resource_name, item.lines));
            }

            photoView.photoViewList = listphotoData;
            // The voice comes from the CG entry itself, not from its detail rows.
            photoView.voiceName = selectedThumb.albumItem.voice_resource_name;

            return photoView;
        }
    }
}
