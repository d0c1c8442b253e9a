/*
 * Shows an event jacket thumbnail for one album save and opens a larger view when its button is
 * tapped. CreateJacketPicture must run first, because it keeps the save record and builds the
 * jacket under container. The click handler registered in Start then clones that built jacket and
 * passes the clone, with the same save record, to a JacketDlg popup.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.MyJacketImage;
using Game.Common.Scene;
using Game.Common.View;
using Game.Events.Jacket;
using Game.Main.Album;
using Game.Main.Jacket;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Events.Jacekt
{
    public class EventJacketPicture : MonoBehaviour
    {

        public Transform container;
        public Button pictureBtn;
        [HideInInspector]
        public int jacketSaveId;
        private PlayerAlbumJacketSave playerAlbumJacketSave;

        private void Start()
        {
           
            pictureBtn.onClick.AddListener(SnapShotPopup);
           
        }

        public void CreateJacketPicture(PlayerAlbumJacketSave playerAlbumJacketSave)
        {
            this.playerAlbumJacketSave = playerAlbumJacketSave;
            EventCreateJacketManager createJacket = new EventCreateJacketManager();
            createJacket.CreateEventJacket(playerAlbumJacketSave, true, container.transform);

        }
        /// <summary>
        /// 打开快照界面
        /// </summary>
        private void SnapShotPopup()
        {
            // Clones the first child of container, which is the jacket built by
            // CreateJacketPicture, so the popup gets its own copy and the thumbnail stays in
            // place.
            GameObject gameObject = (Instantiate(container.GetChild(0)) as Transform).gameObject;
            EventJacketPhoto eventJacketPhoto = gameObject.GetComponent<EventJacketPhoto>();
            eventJacketPhoto.ShowJacketBg(true);
            GameObject jacketPopup = GameObjectFactory.Create("Game/Main/Album/Prefab/JacketDlg", SceneConstant.UIContainer.transform);
            JacketDlg jacketPopupScrpit = jacketPopup.GetComponent<JacketDlg>();
            jacketPopupScrpit.Init(playerAlbumJacketSave,gameObject);
            // jacketSaveId is assigned by other code before a tap and is copied here into
            // PlayerJacketData as the selected album save id.
            PlayerJacketData.player_album_jacket_save_id = jacketSaveId;
            
        }
    }
}
