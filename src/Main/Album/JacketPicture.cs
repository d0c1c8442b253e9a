/*
 * Renders one saved jacket and opens its detail dialog when tapped. SetData turns the save's
 * material ids into nine image resource names and clears the container. It then builds a
 * JacketImage from a JacketData and sets which character is drawn in front. The click handler
 * copies that image for the dialog and records the save id in PlayerJacketData. The owning cell
 * fills in jacketSaveId and currentCharacterGroup before it calls SetData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Game.Api.Model.PlayerSignIn;
using Game.Events.Jacekt;
using Game.Common.Data;
using Game.Common.Popup;
using Game.Common.Api.Model;
using Game.Common.MyJacketImage;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common;

namespace Game.Main.Album
{
    public class JacketPicture : MonoBehaviour
    {

        public Transform container;
        public Button pictureBtn;

        /// <summary>
        /// Copied into PlayerJacketData.player_album_jacket_save_id on click. It is assigned by the
        /// owning cell, not read from the save passed to SetData.
        /// </summary>
        public int jacketSaveId;

        public PlayerCharacterGroup currentCharacterGroup;

        //最终选择的图片
        private string leftBodyName;
        private string leftFaceName;
        private string leftMakingName;
        private string rightBodyName;
        private string rightFaceName;
        private string rightMakingName;

        private string backgroundName;
        private string effectName;
        private string logoName;

        /// <summary>
        /// Created by SetData and used as the source of the copy made on click, so a tap before
        /// SetData has nothing to copy.
        /// </summary>
        private GameObject jacketImageGameObject;

        private PlayerCharacterGroup characterGroup;
        private PlayerAlbumJacketSave playerAlbumJacketSave;

        private void Start()
        {
            pictureBtn.onClick.AddListener(BackgroundBtnOnClickHandler);
        }

        public void SetData(PlayerAlbumJacketSave playerAlbumJacketSave)
        {
            this.playerAlbumJacketSave = playerAlbumJacketSave;
            // The left layers combine the left character id with each character_1 material id.
            leftBodyName = PlayerJacketData.GetImageResource(playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_1_body_m_jacket_material_id);
            leftFaceName = PlayerJacketData.GetImageResource(playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_1_face_m_jacket_material_id);
            leftMakingName = PlayerJacketData.GetImageResource(playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_1_making_m_jacket_material_id);

            // The right character id is derived as group id minus left id. For example, group 9
            // with left character 1 gives 8.
            rightBodyName = PlayerJacketData.GetImageResource(playerAlbumJacketSave.m_character_group_id - playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_2_body_m_jacket_material_id);
            rightFaceName = PlayerJacketData.GetImageResource(playerAlbumJacketSave.m_character_group_id - playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_2_face_m_jacket_material_id);
            rightMakingName = PlayerJacketData.GetImageResource(playerAlbumJacketSave.m_character_group_id - playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_2_making_m_jacket_material_id);

            // A material id of 0 leaves the layer name empty without a lookup. Non-zero
            // background, effect and logo ids are looked up with character id 0.
            if (playerAlbumJacketSave.background_m_jacket_material_id == 0)
            {
                backgroundName = string.Empty;
            }
            else
            {
                backgroundName = PlayerJacketData.GetImageResource(0, playerAlbumJacketSave.background_m_jacket_material_id);
            }

            if (playerAlbumJacketSave.effect_m_jacket_material_id == 0)
            {
                effectName = string.Empty;
            }
            else
            {
                effectName = PlayerJacketData.GetImageResource(0, playerAlbumJacketSave.effect_m_jacket_material_id);
            }

            if (playerAlbumJacketSave.logo_m_jacket_material_id == 0)
            {
                logoName = string.Empty;
            }
            else
            {
                logoName = PlayerJacketData.GetImageResource(0, playerAlbumJacketSave.logo_m_jacket_material_id);
            }
			
            // Removes old images from the last child down before the new image is created; Destroy
            // completes at the end of the frame.
            int count = this.container.transform.childCount;
            for (int i = count; i > 0; i--)
            {
                Destroy(this.container.transform.GetChild(i-1).gameObject);
            }

            JacketData jacketData = new JacketData(leftBodyName, leftFaceName, leftMakingName, rightBodyName, rightFaceName, rightMakingName, backgroundName, effectName, logoName);

            jacketImageGameObject = JacketImage.Create(jacketData, this.container, true);

            this.DefaultCharacterFrontIndex(playerAlbumJacketSave);
        }

        private void BackgroundBtnOnClickHandler()
        {
            // Works on a copy, so showing the background affects only the dialog's image and not
            // this thumbnail's; the copy is handed to JacketDlg.Init.
            GameObject jacketImageForBgGameObject = Instantiate(jacketImageGameObject);
            var photo = jacketImageForBgGameObject.GetComponent<JacketPhoto>();
            photo.ShowJacketBg(true);

            GameObject ownerJacketGameObject = GameObjectFactory.Create("Game/Main/Album/Prefab/JacketDlg", SceneConstant.UIContainer.transform);
            JacketDlg dlg = ownerJacketGameObject.GetComponent<JacketDlg>();
            dlg.Init(this.playerAlbumJacketSave, jacketImageForBgGameObject);
											
            PlayerJacketData.player_album_jacket_save_id = jacketSaveId;
        }

        void OnDestory()
        {
            pictureBtn.onClick.RemoveListener(BackgroundBtnOnClickHandler);
        }

		//番兵差分
        private void DefaultCharacterFrontIndex(PlayerAlbumJacketSave playerAlbumJacketSave)
        {
            if (playerAlbumJacketSave.before_m_character_id == playerAlbumJacketSave.left_m_character_id)
            {				
				JacketImage.IndexLayout (true, jacketImageGameObject);
            }
            else
            {				
				JacketImage.IndexLayout (false, jacketImageGameObject);
            }
        }
    }
}
