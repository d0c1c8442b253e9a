/*
 * Shows one saved jacket in a dialog and lets the user step through the list in
 * JacketPage.plAmJacketSaveList or delete the current save. Init must be called before Start: it
 * stores the save and places the already built jacket object in container, and Start then finds
 * that save's index in the shared list to set the arrows. Each arrow step rebuilds the jacket in
 * container, either as an event jacket or from nine material resource names. Deleting goes through
 * a confirm popup, a delete logic component on the page container, a completion popup and a reload
 * of the album's Jacket tab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game.Common.MasterEntities;
using Game.Common.Api.Model;
using Game.Common.GlobalData;
using Game.Common.Assetbundle;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Delegate;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Common.MyJacketImage;
using Game.Main.Jacket;

namespace Game.Main.Album
{
    public class JacketDlg : MonoBehaviour
    {
        public Button CancelBtn;
        public Button DeleteBtn;
        public Button leftArrow;
        public Button rightArrow;

        /// <summary>
        /// Parent of the displayed jacket; ShowJacketPhoto clears and refills it.
        /// </summary>
        public Transform container;
        private PlayerAlbumJacketSave currentPlayerAlbumJacket;
        private JacketPicture jacketPicture;
        GameObject delConfirm;
        GameObject jacketImageGameObject;
        /// <summary>
        /// Position of currentPlayerAlbumJacket within JacketPage.plAmJacketSaveList.
        /// </summary>
        int currentPicIndex;

        void Start()
        {
            CancelBtn.onClick.AddListener(CancelBtnOnClickHandler);
            DeleteBtn.onClick.AddListener(DeleteBtnOnClickHandler);
            leftArrow.onClick.AddListener(LeftArrowClickHandler);
            rightArrow.onClick.AddListener(RightArrowClickHandler);

            // FindIndex gives -1 when no saved entry has the same id.
            currentPicIndex = JacketPage.plAmJacketSaveList.FindIndex(obj => obj.id == currentPlayerAlbumJacket.id);

            ShowArrowBtn();

        }
        public void Init(PlayerAlbumJacketSave playerAlbumJacketSave, GameObject go)
        {
            currentPlayerAlbumJacket = playerAlbumJacketSave;
            // Setting transform.parent keeps the world position, so the anchored position and
            // scale are reset right after to centre the jacket at scale 1.
            go.transform.parent = container;
            RectTransform rectTransform = go.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = Vector2.zero;
            go.transform.localScale = Vector3.one;
        }


        private void LeftArrowClickHandler()
        {
            // The left arrow is hidden at index 0, so this button never moves the index below 0.
            currentPicIndex--;
            currentPlayerAlbumJacket = JacketPage.plAmJacketSaveList[currentPicIndex];
            ShowJacketPhoto(currentPlayerAlbumJacket);
            ShowArrowBtn();
        }
        private void RightArrowClickHandler()
        {
            // The right arrow is hidden at the last index, so this button never moves the index
            // past the end.
            currentPicIndex++;
            currentPlayerAlbumJacket = JacketPage.plAmJacketSaveList[currentPicIndex];
            ShowJacketPhoto(currentPlayerAlbumJacket);
            ShowArrowBtn();
        }

        private void ShowArrowBtn()
        {
            Debug.Log("number is : " + currentPicIndex);
            // Example with 3 saves: index 0 shows only the right arrow, index 1 shows both, and
            // index 2 shows only the left. A single save hides both arrows.
            if (currentPicIndex == 0)
            {
                leftArrow.gameObject.SetActive(false);
            }
            else
            {
                leftArrow.gameObject.SetActive(true);
            }

            if (currentPicIndex == JacketPage.plAmJacketSaveList.Count - 1)
            {
                rightArrow.gameObject.SetActive(false);
            }
            else
            {
                rightArrow.gameObject.SetActive(true);
            }
        }

        private void ShowJacketPhoto(PlayerAlbumJacketSave playerAlbumJacketSave)
        {
            // Destroy is deferred to the end of the frame, so child indexes stay stable during
            // this loop and the old jacket still exists while the new one is built.
            for (int i = 0; i < container.childCount; i++)
            {
                Destroy(container.GetChild(i).gameObject);
            }

            // A group id of 0 is built as an event jacket by EventCreateJacketManager, and the
            // method returns before the layout step below.
            if (playerAlbumJacketSave.m_character_group_id == 0)
            {
                EventCreateJacketManager manager = new EventCreateJacketManager();
                Game.Events.Jacket.EventJacketPhoto jacketPhoto = manager.CreateEventJacket(playerAlbumJacketSave, false, container.transform);
                jacketPhoto.ShowJacketBg(true);
                return;
            }

            string bodyJacketMaterialImageResourceName = PlayerJacketData.GetImageResource(playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_1_body_m_jacket_material_id);
            string faceJacketMaterialImageResourceName = PlayerJacketData.GetImageResource(playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_1_face_m_jacket_material_id);
            string makingJacketMaterialImageResourceName = PlayerJacketData.GetImageResource(playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_1_making_m_jacket_material_id);
            // The right character id is the group id minus the left one; for example, group 7 with
            // left 3 gives 4.
            string bodyJacketMaterialImageResourceNameRight = PlayerJacketData.GetImageResource(playerAlbumJacketSave.m_character_group_id - playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_2_body_m_jacket_material_id);
            string faceJacketMaterialImageResourceNameRight = PlayerJacketData.GetImageResource(playerAlbumJacketSave.m_character_group_id - playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_2_face_m_jacket_material_id);
            string makingJacketMaterialImageResourceNameRight = PlayerJacketData.GetImageResource(playerAlbumJacketSave.m_character_group_id - playerAlbumJacketSave.left_m_character_id, playerAlbumJacketSave.character_2_making_m_jacket_material_id);
            
            string backgroundImageResourceName = string.Empty;
            string effectImageResourceName = string.Empty;
            string logoImageResourceName = string.Empty;

            // A material id of 0 leaves the name empty instead of looking it up. Background,
            // effect and logo are looked up with character id 0.
            if (playerAlbumJacketSave.background_m_jacket_material_id == 0)
            {
                backgroundImageResourceName = string.Empty;
            }
            else
            {
                backgroundImageResourceName = PlayerJacketData.GetImageResource(0, playerAlbumJacketSave.background_m_jacket_material_id);
            }
            if (playerAlbumJacketSave.effect_m_jacket_material_id == 0)
            {
                effectImageResourceName = string.Empty;
            }
            else
            {
                effectImageResourceName = PlayerJacketData.GetImageResource(0, playerAlbumJacketSave.effect_m_jacket_material_id);
            }
            if (playerAlbumJacketSave.logo_m_jacket_material_id == 0)
            {
                logoImageResourceName = string.Empty;
            }
            else
            {
                logoImageResourceName = PlayerJacketData.GetImageResource(0, playerAlbumJacketSave.logo_m_jacket_material_id);
            }

            // The argument order is the left body, face and making names, then the same three for
            // the right, then background, effect and logo.
            JacketData jacketData = new JacketData(bodyJacketMaterialImageResourceName, faceJacketMaterialImageResourceName, makingJacketMaterialImageResourceName,
                                                        bodyJacketMaterialImageResourceNameRight, faceJacketMaterialImageResourceNameRight, makingJacketMaterialImageResourceNameRight,
                                                        backgroundImageResourceName, effectImageResourceName, logoImageResourceName);

            jacketImageGameObject = JacketImage.Create(jacketData, container, false);
            JacketPhoto jacketPhoto1 = jacketImageGameObject.GetComponent<JacketPhoto>();

            jacketPhoto1.ShowJacketBg(true);
            // Must come after JacketImage.Create, since it lays out jacketImageGameObject.
            DefaultCharacterFrontIndex(playerAlbumJacketSave);
        }

        private void DefaultCharacterFrontIndex(PlayerAlbumJacketSave playerAlbumJacketSave)
        {
            // Passes true when before_m_character_id equals the left character id, otherwise
            // false.
            if (playerAlbumJacketSave.before_m_character_id == playerAlbumJacketSave.left_m_character_id)
            {
                JacketImage.IndexLayout(true, jacketImageGameObject);
            }
            else
            {
                JacketImage.IndexLayout(false, jacketImageGameObject);
            }
        }

        private void DeleteBtnOnClickHandler()
        {
            // DeleteCompleteHandler gives the delete logic only a callback and the launch flag, so
            // the id to delete is placed here in shared PlayerJacketData before the popup opens.
            PlayerJacketData.player_album_jacket_save_id = currentPlayerAlbumJacket.id;
            string title = LanguageJP.DELETE_CONFIRM_DLG_TITLE;
            string content = LanguageJP.DELETE_CONFIRM_DLG;
            List<ConfirmButton> confirmButton = new List<ConfirmButton>();
            confirmButton.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, DeleteCompleteHandler, true, true));
            confirmButton.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, ShowGameObject, true, true));
            PopupDlgController.Popup(title, content, confirmButton, false);
            // The dialog hides while the popup is up. No brings it back through ShowGameObject;
            // Yes leaves it hidden.
            gameObject.SetActive(false);
        }

        public void ShowGameObject()
        {
            gameObject.SetActive(true);
        }

        private void DeleteConfirmHandler()
        {
            gameObject.SetActive(false);
            string title = LanguageJP.DELETE_CONFIRM_DLG_TITLE;
            string content = LanguageJP.DELETE_CONFIRM_COMPLETE_DLG;
            List<ConfirmButton> confirmButton = new List<ConfirmButton>();
            confirmButton.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN,
                DestroyPopup, true, true));
            delConfirm = PopupDlgController.Popup(title, content, confirmButton, false);
            // The delete button is hidden, so the same save cannot be deleted again from this
            // dialog.
            DeleteBtn.gameObject.SetActive(false);
        }

        private void DestroyPopup()
        {
            // Closes this dialog and the completion popup together.
            Destroy(gameObject);
            Destroy(delConfirm);
        }

        private void DeleteCompleteHandler()
        {
            // Attached to the page container rather than to this dialog, so destroying the dialog
            // does not remove the component.
            Game.Common.Api.BusinessEntities.BELJacketsnapDelLogic deleteLogic = Game.Common.Scene.SceneConstant.sceneContainer.pageContainer.gameObject.AddComponent<Game.Common.Api.BusinessEntities.BELJacketsnapDelLogic>();
            deleteLogic.functionDel = JacketsnapDelCompleteHandler;
            deleteLogic.launch = true;
        }
        private void JacketsnapDelCompleteHandler(bool success, object obj)
        {
            // Nothing runs when success is false. On success, the completion popup opens, then the
            // AlbumDetail object is found by name and its Jacket tab is reloaded.
            if (success)
            {
                DeleteConfirmHandler();
                GameObject.Find("AlbumDetail").GetComponent<AlbumDetails>().SwitchTabHandler("Jacket");
            }
        }

        private void CancelBtnOnClickHandler()
        {
            // Closing destroys the whole dialog, including the jacket shown in container.
            Destroy(gameObject);
        }

        private void OnDestory()
        {
            CancelBtn.onClick.RemoveListener(CancelBtnOnClickHandler);
            DeleteBtn.onClick.RemoveListener(DeleteBtnOnClickHandler);
            leftArrow.onClick.RemoveListener(LeftArrowClickHandler);
            rightArrow.onClick.RemoveListener(RightArrowClickHandler);
        }

    }
}
