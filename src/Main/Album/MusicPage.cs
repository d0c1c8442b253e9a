/*
 * Lists album music for one character or for all characters, feeding the same list to the grid's
 * item controller and to the infinite scroller. Clicking a thumbnail opens a confirm dialog, and
 * its listen button opens a MusicView with the selected track's image and music resources. SetData
 * has to run before Start, because Init reads musicInfoList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Game.Api.Model.PlayerSignIn;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Common.Api.Model;
using Game.Common.Popup;
using Game.Common.PhotoMusicView;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common;
using Game.Common.Scene;
using Game.Common.Scroll;

namespace Game.Main.Album
{
    public class MusicPage : GridScroll
    {
        private List<BELAlbumMusicInfo> musicInfoList;
        public List<GameObject> itemList = new List<GameObject>();
        private AlbumType albumType;
        private MCharacter character;

        /// <summary>
        /// Set on each thumbnail click and read by ConfirmCallBack, so the viewer opens with the
        /// most recently clicked track.
        /// </summary>
        private BELAlbumMusicInfo albumMusic;

		// 左右按钮
		private int itemWidth = 323;
		private int itemSpace = 10;
		private int scrollCount = 3;

		void Start ()
		{
			leftArrow.onClick.AddListener (LeftArrowClicked);
			rightArrow.onClick.AddListener (RightArrowClicked);

			StartCoroutine (Init ());
		}

        public void SetData(MCharacter character)
        {
            this.character = character;
            this.albumType = AlbumType.trunk;
            // A null character selects every track; otherwise only that character's tracks are
            // used.
            this.musicInfoList = character == null ? BELLocalPlayerData.GetBELAlbumMusicInfoAll() : BELLocalPlayerData.GetBELAlbumMusicInfo(character.id);
        }

        //===============================================================================
        // 各ページ
        //===============================================================================

        public IEnumerator Init()
        {
            this.SetArrowBtn(musicInfoList.Count, itemWidth, itemSpace, scrollCount);

            var itemController = this.grid.GetComponent<ItemControllerMusicPage>();
            if (itemController != null)
            {
                itemController.AlbumInfoItemClick = AlbumThumbItemClick;
                itemController.SetData(this, AlbumTabType.music, musicInfoList);
            }

            var scrollController = this.grid.GetComponent<InfiniteScrollDoubleRow>();
            if (scrollController != null)
            {
                scrollController.SetData(musicInfoList);
            }

            yield return 1;
        }

        public void AlbumThumbItemClick(AlbumThumb albumThumb)
        {
            albumMusic = albumThumb.albumMusic;
            var title = albumThumb.albumMusic.characterName;
            string prefabName = "Game/Main/Album/Prefab/AlbumDetailConfirmDlg";

            // The prefab path goes in the argument slot that JacketSpreadPopup fills with
            // description text, and the last flag is true. The AlbumDlg found under the returned
            // object is then filled with the clicked track.
            var dlg = PopupDlgController.Popup(title, prefabName, new List<ConfirmButton> {
				new ConfirmButton(ConfirmButtonType.YesBtn, Game.Common.Language.LanguageJP.LISITEN, () => { ConfirmCallBack(); }),
				new ConfirmButton(ConfirmButtonType.NoBtn, Game.Common.Language.LanguageJP.NO_BTN)
			}, true);
            dlg.GetComponentInChildren<AlbumDlg>().SetData(albumThumb.albumMusic);
        }

        public void ConfirmCallBack()
        {
            GameObject ownerJacketGameObject = GameObjectFactory.Create("Game/Common/Prefab/MusicView", SceneConstant.UIContainer.transform);
            MusicView musicView = ownerJacketGameObject.GetComponent<MusicView>();
            musicView.SetData(albumMusic.image_resource_name, albumMusic.music_resource_name);
        }

        /// <summary>
        /// Destroys each object in itemList, then clears the list so it keeps no references to
        /// destroyed objects.
        /// </summary>
        public void DestroyList()
        {
            foreach (GameObject game_object in itemList)
            {
                Destroy(game_object);
            }
            itemList.Clear();
        }
    }
}
