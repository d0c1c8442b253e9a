/*
 * Jacket shop window that shows one tab page at a time. Awake finds the player's current character
 * group and orders its two characters, so that characterA is the one matching left_m_character_id.
 * Start tweens the middel panel open and loads the Person tab. SwitchTabHandler destroys the
 * current tab and instantiates the one for the new name. ScenceSwitch then passes this dialog and
 * the group to that tab's LoadData.
 */
using DG.Tweening;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Sound;
using Game.Common.View;
using Game.Util;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Shop
{
    public class ShopJacketDlg : MonoBehaviour
    {
        public Button closeBtn;


        public Transform tabContainer;

        public GameObject middel;

        /// <summary>
        /// The only live tab page; each switch destroys it before creating the next one.
        /// </summary>
        GameObject currentTab;

        /// <summary>
        /// Public but hidden in the Inspector, so it is set only from code; it starts true.
        /// </summary>
        [HideInInspector]
        public bool isItemCanBuy = true;

        PlayerCharacterGroup currentPlayerCharacterGroup;

        /** 主キャラ */
        private MCharacter characterA;

        /** 副キャラ */
        private MCharacter characterB;

        void Awake()
        {
            // The panel starts at 30% height; Start tweens it to full height over 0.3 seconds.
            middel.transform.localScale = new Vector3(1, 0.3f, 1);
            // Compares every group against the player's current group id; when several match, the
            // last match is kept.
            foreach (KeyValuePair<int,PlayerCharacterGroup> item in PlayerDataGetter.GetPlayerCharacterGroupDictionary())
            {
                if (item.Value.id == Common.Data.PlayerDataGetter.GetPlayer().current_player_character_group_id)
                {
                    currentPlayerCharacterGroup = item.Value;
                }
            }
            //主役判断
            if (currentPlayerCharacterGroup.left_m_character_id == currentPlayerCharacterGroup.player_character_list[0].m_character_id)
            {
                characterA = Common.GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[0].m_character_id);
                characterB = Common.GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[1].m_character_id);
            }
            else
            {
                // In the else branch entry 1 is treated as the lead character: for example, left
                // id 5 with list [8, 5] makes characterA id 5 and characterB id 8.
                characterB = Common.GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[0].m_character_id);
                characterA = Common.GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[1].m_character_id);
            }
        }

        // Use this for initialization
        void Start()
        {
            middel.transform.DOScaleY(1, 0.3f);
            this.closeBtn.onClick.AddListener(CloseButtonOnClickHandler);
            // The Person tab is the initial page, and it is loaded directly without going through
            // SwitchTabHandler.
            this.currentTab = GameObjectFactory.Create("Game/Main/Shop/Prefab/Shop_Person", tabContainer);
            ShopPerson sp = currentTab.GetComponent<ShopPerson>();
            sp.LoadData(this,currentPlayerCharacterGroup);
        }


        public void SwitchTabHandler(string tabName)
        {
            Destroy(this.currentTab);
            char[] delimiterChars = { '_' };
            // Uses only the part before the first underscore: "Logo_Btn" loads the prefab
            // Shop_Logo, and a name without an underscore is used whole.
            this.currentTab = GameObjectFactory.Create("Game/Main/Shop/Prefab/Shop_" + tabName.Split(delimiterChars)[0], tabContainer);
            ScenceSwitch(this.currentTab, tabName.Split(delimiterChars)[0]);
        }

        private void ScenceSwitch(GameObject targetTab, string tabName)
        {
            // A name that matches no case leaves the new tab created but never loaded with data.
            switch (tabName)
            {
                case "Person":
                    ShopPerson person = targetTab.GetComponent<ShopPerson>();
                    person.LoadData(this, currentPlayerCharacterGroup);
                    break;
                case "Make":
                    ShopMake shopMake = targetTab.GetComponent<ShopMake>();
                    shopMake.LoadData(this, currentPlayerCharacterGroup);
                    break;
                case "Logo":
                    ShopLogo shopLogo = targetTab.GetComponent<ShopLogo>();
                    shopLogo.LoadData(this, currentPlayerCharacterGroup);
                    break;
                case "Background":
                    ShopBackground shopBackground = targetTab.GetComponent<ShopBackground>();
                    shopBackground.LoadData(this, currentPlayerCharacterGroup);
                    break;
                case "Effect":
                    ShopEffect shopEffect = targetTab.GetComponent<ShopEffect>();
                    shopEffect.LoadData(this, currentPlayerCharacterGroup);
                    break;
            }
        }


        private void CloseButtonOnClickHandler()
        {
            // The close button only destroys this window; OnDestroy then removes the listener.
            Destroy(this.gameObject);
        }

        void OnDestroy()
        {
            this.closeBtn.onClick.RemoveListener(CloseButtonOnClickHandler);
        }
    }
}
