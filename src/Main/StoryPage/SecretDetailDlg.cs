/*
 * Detail dialog for one character secret. It fills the title, image, description and lock overlay,
 * then adds one of four bottom panels based on the player's state. Secrets with a nonzero fan_num
 * get the fan/favor panel. Otherwise the inventory is searched for the secret's jacket material,
 * and the current group's matching character is checked for wearing it in the body, making or face
 * slot. Child panels call back through delegates to close this dialog, play the unlock animation
 * or rebuild it through RefreshData.
 */
using System.Collections.Generic;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Scene;
using Game.Common.Assetbundle;
using Game.Api.Model.PlayerSignIn;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.Factory;
using Game.Common.MasterEntities;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.View;
using Game.Common.Data;
using Game.Common.Sound;
using Game.Scenario;

namespace Game.Main.StoryPage
{
    public partial class SecretDetailDlg : MonoBehaviour
    {
        /// <summary>
        /// Signature of the openSecret callback, which RefreshItem invokes with the stored secret.
        /// </summary>
        public delegate void OpenSecretDelegate(MCharacterSecretInfo characterSecretInfo);

        public Button closeBtn;
        public Text titleValue;
        public Text secretTitle;
        public Image secretImage;
        public GameObject locked;
        public Image lockIcon;
        public Text secretDescription;
        public GameObject bottomContainer;

        /// <summary>
        /// Stored so RefreshItem can report which secret this dialog shows.
        /// </summary>
        private MCharacterSecretInfo characterSecretInfo;

        public OpenSecretDelegate openSecret;

        void Start()
        {
            this.closeBtn.onClick.AddListener(CloseBtnClickHandler);
        }
        
        public void SetData(MCharacterSecretInfo characterSecretInfo)
        {
            this.characterSecretInfo = characterSecretInfo;
            
            MCharacter character = MasterData.GetMcharacter(characterSecretInfo.m_character_id);
            // The title format receives the character's name looked up in master data by
            // m_character_id.
            this.titleValue.text = string.Format(LanguageJP.STORYPAGE_SECRETTHUMB_DETAIL_TITLE, character.name);
            this.secretTitle.text = characterSecretInfo.title;
            // has_read 0 shows the lock overlay; any other value hides it.
            this.locked.SetActive(characterSecretInfo.has_read == 0 ? true : false);
            // Loads the image named image_resource_name from the secret asset bundle into
            // secretImage, adding a new setter component on each call.
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.secret.ToString(), characterSecretInfo.image_resource_name, secretImage);
            this.secretDescription.text = characterSecretInfo.description;
            //如果是粉丝羁绊秘密话
            if (characterSecretInfo.fan_num != 0)
            {
                // Fan-based secret: this panel can close the dialog and trigger the unlock
                // animation.
                GameObject fanFavorSecret = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/SecretDetail_FanFavorSecret", bottomContainer.transform);
                SecretDetailFanFavorSecret fanFavorSecretScroller = fanFavorSecret.GetComponent<SecretDetailFanFavorSecret>();
                fanFavorSecretScroller.SetData(characterSecretInfo);
                fanFavorSecretScroller.closeParentClickHandler = CloseBtnClickHandler;
                fanFavorSecretScroller.showAnima = PlayOpenLockAnima;
            }
            else
            {
                // A material id of 0 never matches, and an item with num 0 does not count as
                // owned; the first match ends the scan.
                Dictionary<int, PlayerItem>  playerItemDictionary = PlayerDataGetter.GetPlayerItemDictionary();
                bool hasJacket = false;
                foreach (KeyValuePair<int, PlayerItem> keyValuePair in playerItemDictionary)
                {
                    PlayerItem item = keyValuePair.Value;
                    if (item.m_jacket_material_id != 0 && item.m_jacket_material_id == characterSecretInfo.m_jacket_material_id && item.num >0)
                    {
                        hasJacket = true;
                        break;
                    }
                }
                if (hasJacket)//如果背包中有握手券
                {
                    // Because of the break, only the first group member with the secret's
                    // character id is checked; if none matches, isWearJacket stays false.
                    PlayerCharacterGroup currentPlayerCharacterGroup =  BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.GetPlayerCharacterGroupDictionary());
                    bool isWearJacket = false;
                    foreach (PlayerCharacter playerCharacter in currentPlayerCharacterGroup.player_character_list)
                    {
                        if (characterSecretInfo.m_character_id == playerCharacter.m_character_id)
                        {
                            // Any one of the three equipped slots holding the secret's material
                            // counts as worn.
                            if (playerCharacter.body_m_jacket_material_id == characterSecretInfo.m_jacket_material_id
                              || playerCharacter.making_m_jacket_material_id == characterSecretInfo.m_jacket_material_id
                              || playerCharacter.face_m_jacket_material_id == characterSecretInfo.m_jacket_material_id)
                            {
                                isWearJacket = true;
                            }
                            break;
                        }
                    }
                    if (isWearJacket) //如果背包中的握手券已经穿戴上
                    {
                        // Jacket worn: the cleared panel gets the unlock animation callback.
                        GameObject jacketCleard = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/SecretDetail_JacketCleard", bottomContainer.transform);
                        SecretDetailJacketCleard jacketItem = jacketCleard.GetComponent<SecretDetailJacketCleard>();
                        jacketItem.SetData(characterSecretInfo);
                        jacketItem.showAnima = this.PlayOpenLockAnima;
                    }
                    else //如果背包中的握手券未穿戴
                    {
                        // Owned but not worn: this panel receives only the close callback.
                        GameObject jacketWillWear = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/SecretDetail_NoWearJacketSecret", bottomContainer.transform);
                        SecretDetailNoWearJacketSecret jacketItem = jacketWillWear.GetComponent<SecretDetailNoWearJacketSecret>();
                        jacketItem.SetData(characterSecretInfo);
                        jacketItem.closeParentClickHandler = this.CloseBtnClickHandler;
                    }
                }
                else
                {
                    // No jacket owned: this panel gets RefreshParent so it can request a full
                    // rebuild with updated data.
                    GameObject noJacketSecret = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/SecretDetail_NoJacketSecret", bottomContainer.transform);
                    SecretDetailNoJacketSecret noJacketItem = noJacketSecret.GetComponent<SecretDetailNoJacketSecret>();
                    noJacketItem.SetData(characterSecretInfo);
                    noJacketItem.RefreshParent = this.RefreshData;
                }
            }
        }

        private void RefreshData(MCharacterSecretInfo characterSecretInfo)
        {
            // Destroys every current bottom panel before SetData adds a new one. Destroy is
            // deferred, so old and new children coexist until the frame ends.
            for (int i = this.bottomContainer.transform.childCount; i > 0; i--)
            {
                Destroy(this.bottomContainer.transform.GetChild(i-1).gameObject);
            }
            this.SetData(characterSecretInfo);
        }
        private void RefreshItem()
        {
            // Does nothing when no openSecret handler has been assigned.
            if (this.openSecret != null)
            {
                this.openSecret(characterSecretInfo);
            }
        }
        
        private void CloseBtnClickHandler()
        {
            Destroy(gameObject);
        }
        void OnDestroy()
        {
            // Removes the listener added in Start.
            this.closeBtn.onClick.RemoveListener(CloseBtnClickHandler);
        }
    }
}
