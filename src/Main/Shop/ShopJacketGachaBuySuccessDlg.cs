/*
 * Dialog shown after a purchase, with three options: jump to the jacket editor, go to the gacha,
 * or close. Awake works out the current character group's left and right character ids.
 * GoToJacketClickHandler combines those ids with the material's type and only_m_character_id to
 * choose the tab and sub-tab to select on a newly opened Jacket page and to set up its JacketEdit.
 * SetJacketData must be called before the jacket button is pressed. Start adds the button
 * listeners and OnDestroy removes them.
 */
using DG.Tweening;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Main.Gacha;
using Game.Main.Jacket;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Shop
{
    public class ShopJacketGachaBuySuccessDlg : MonoBehaviour
    {
        public Button goToJacketBtn;

        public Button goToGachaBtn;

        public Button closeBtn;

        //プレイヤーキャラグループ
        PlayerCharacterGroup currentPlayerCharacterGroup;

        /// <summary>
        /// Set by SetJacketData and read only by the jacket handler.
        /// </summary>
        BELJacketBuyInfo jacketBuyInfo;

        /// <summary>
        /// Copied directly from the group's left_m_character_id.
        /// </summary>
        int leftPersonId;

        /// <summary>
        /// Holds whichever of list entries 0 and 1 is not the left character.
        /// </summary>
        int rightPersonId;

        void Awake()
        {
            // When several groups match the current id, the last match is kept.
            foreach (KeyValuePair<int, PlayerCharacterGroup> item in PlayerDataGetter.GetPlayerCharacterGroupDictionary())
            {
                if (item.Value.id == Common.Data.PlayerDataGetter.GetPlayer().current_player_character_group_id)
                {
                    currentPlayerCharacterGroup = item.Value;
                }
            }
            leftPersonId = currentPlayerCharacterGroup.left_m_character_id;
            // For example, left id 7 with list [7, 9] gives a right id of 9, and list [9, 7] goes
            // through the else branch and also gives 9.
            if (currentPlayerCharacterGroup.left_m_character_id == currentPlayerCharacterGroup.player_character_list[0].m_character_id)
            {
                rightPersonId = currentPlayerCharacterGroup.player_character_list[1].m_character_id;
            }
            else
            {
                rightPersonId = currentPlayerCharacterGroup.player_character_list[0].m_character_id;
            }
        }

        void Start()
        {
            goToJacketBtn.onClick.AddListener(GoToJacketClickHandler);
            goToGachaBtn.onClick.AddListener(GoToGachaClickHandler);
            closeBtn.onClick.AddListener(CloseClickHandler);
        }

        public void SetJacketData(BELJacketBuyInfo jacketInfo)
        {
            this.jacketBuyInfo = jacketInfo;
        }

        void GoToJacketClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound", null);
            // The Jacket page is created first so that the FindChild lookups further down can
            // reach its tabs.
            StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer, true);
            string tabBtnName = string.Empty;
            string tabContainerName = string.Empty;
            string childTabName = string.Empty;
            // Default used when the material type matches none of the cases below.
            ItemType itemType = ItemType.body;
            // only_m_character_id 0 means the material is not tied to a character, and it is
            // routed to side A like one for the left character. Any other id, including one that
            // matches neither character, makes isCharaA false.
            bool isCharaA = (jacketBuyInfo.jacketMaterial.only_m_character_id == 0 || jacketBuyInfo.jacketMaterial.only_m_character_id == leftPersonId) ? true : false;
            switch (jacketBuyInfo.jacketMaterial.type)
            {
                // make, face and body select a character tab and a sub-tab. logo, effect and
                // background all go to Scene_Btn and leave tabContainerName empty.
                case (int)ItemType.make:
                case (int)ItemType.face:
                case (int)ItemType.body:
                    if (jacketBuyInfo.jacketMaterial.only_m_character_id == 0)
                    {
                        tabBtnName = "CardA_Btn";
                        tabContainerName = "CardA_Page";
                    }
                    else if (jacketBuyInfo.jacketMaterial.only_m_character_id == leftPersonId)
                    {
                        tabBtnName = "CardA_Btn";
                        tabContainerName = "CardA_Page";
                    }
                    else if (jacketBuyInfo.jacketMaterial.only_m_character_id == rightPersonId)
                    {
                        tabBtnName = "CardB_Btn";
                        tabContainerName = "CardB_Page";
                    }
                    // The inner switch maps the material type to the sub-tab button name and the
                    // matching ItemType.
                    switch (jacketBuyInfo.jacketMaterial.type)
                    {
                        case (int)ItemType.make:
                            childTabName = "MakeBtn";
                            itemType = ItemType.make;
                            break;
                        case (int)ItemType.face:
                            childTabName = "LookBtn";
                            itemType = ItemType.face;
                            break;
                        case (int)ItemType.body:
                            childTabName = "ClothesBtn";
                            itemType = ItemType.body;
                            break;
                    }
                    break;
                case (int)ItemType.logo:
                    tabBtnName = "Scene_Btn";
					itemType = ItemType.logo;
                    break;
                case (int)ItemType.effect:
                    tabBtnName = "Scene_Btn";
					itemType = ItemType.effect;
                    break;
                case (int)ItemType.background:
                    tabBtnName = "Scene_Btn";
					itemType = ItemType.background;
                    break;
            }

            // Setting isOn on the tab's Toggle selects it; if the button is not found, this step
            // is skipped.
            Transform tab_btn = SceneConstant.sceneContainer.pageContainer.FindChild("Jacket/Right/JacketContainer/TabButtonGroup/" + tabBtnName);
            if (tab_btn != null)
            {
                tab_btn.GetComponent<Toggle>().isOn = true;
            }

            Transform tab_container = SceneConstant.sceneContainer.pageContainer.FindChild("Jacket/Right/JacketContainer/TabContainer/" + tabContainerName);
            JacketEdit jacketEdit = null;
            if (null != tab_container)
            {
                // JacketEdit is looked up from the tab container's parents, so it is found only
                // when the container exists.
                jacketEdit = tab_container.GetComponentInParent<JacketEdit>();
                // A non-empty container name means a character tab, and the type goes to the A or
                // B slot according to isCharaA. An empty name means a scene tab, where the shared
                // itemType is set.
                if (!string.IsNullOrEmpty(tabContainerName))
                {
                    jacketEdit.isCharaA = isCharaA;
                    if (isCharaA)
                    {
                        jacketEdit.itemAType = itemType;
                    }
                    else
                    {
                        jacketEdit.itemBType = itemType;
                    }
                }
                else
                {
                    jacketEdit.itemType = itemType;
                }
            }
            jacketEdit.currentTabName = tabBtnName;
            Debug.Log("tabBtnName:" + tabBtnName + ",subType:" + jacketEdit.itemType);
            // Closes the shop window at UIContainer/ShopJacketDlg along with this dialog.
            Destroy(GameObject.Find("UIContainer/ShopJacketDlg"));
            Destroy(this.gameObject);
        }

        void GoToGachaClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound", null);
            // If a GachaDetail page is already open, its item count is refreshed in place;
            // otherwise the gacha top page is created.
            Transform gachaDetailTran = SceneConstant.sceneContainer.pageContainer.FindChild("GachaDetail");
            if (gachaDetailTran != null)
            {
                GachaDetail gachaDetail = gachaDetailTran.GetComponent<GachaDetail>();
                gachaDetail.RefreshGachaItemNum();
            }
            else
            {
                StackViewFactory.Create("Game/Main/Gacha/Prefab/GachaTop", SceneConstant.sceneContainer.pageContainer, true);
            }
            Destroy(this.gameObject);
            // Also removes the ItemBuy dialog under UIContainer, as the item-list jump in
            // ShopBuySuccessDlg does.
            Destroy(GameObject.Find("UIContainer/ItemBuy"));
        }

        void CloseClickHandler()
        {
            // Closing plays the cancel sound and only destroys this dialog, leaving the pages
            // behind it untouched.
            SoundControll.getInstance().CreateSound("cancel", "sound", null);
            Destroy(this.gameObject);
        }

        void OnDestroy()
        {
            // Removes the three listeners that Start added.
            goToJacketBtn.onClick.RemoveListener(GoToJacketClickHandler);
            goToGachaBtn.onClick.RemoveListener(GoToGachaClickHandler);
            closeBtn.onClick.RemoveListener(CloseClickHandler);
        }
    }
}
