/*
 * Builds the gacha collection sheet for one gacha. SetData reads the gacha's deck entries from
 * master data and keeps those usable by the current character group or by anyone. It wraps each
 * kept entry in a BELGachaCollectionMeterial marked owned or not from the player's gacha history,
 * then sorts them by rarity. This class lays out super rare items in superRareGrid, and the
 * GachaCollectionSheetPart on the same object lays out rare items. The back button returns to the
 * previous view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Game.Common.MasterEntities;
using Game.Api.Model.PlayerSignIn;
using Game.Common.GlobalData;
using Game.Common.Data;
using Game.Common.Api.Model;
using Game.Common.Sound;
using Game.Common.Assetbundle;
using Game.Common.Scroll;
using Game.Common.Factory;
using Game.Common.View;
using Game.Common.Language;
using System.Collections.Generic;

namespace Game.Main.Gacha
{
    public class GachaCollectionSheet : GridDisplay
    {
        public GameObject superRareGrid;
        public Button backBtn;

        public PlayerCharacterGroup currentPlayerCharacterGroup;

        List<GameObject> superRareList = new List<GameObject>();
        List<BELGachaCollectionMeterial> jacketMaterialRarityOne = new List<BELGachaCollectionMeterial>();
        List<BELGachaCollectionMeterial> jacketMaterialRarityTwo = new List<BELGachaCollectionMeterial>();
        List<BELGachaCollectionMeterial> jacketMaterialRarityThree = new List<BELGachaCollectionMeterial>();

        /// <summary>
        /// Loaded in Awake and scanned by GetGachaCollectionMeterial for every deck entry that
        /// passes the character filter.
        /// </summary>
        Dictionary<int, PlayerGachaHistoryInfo> playerGachaHistory;

        private GachaInfo gachaInfo;

        /// <summary>
        /// Cell width and height in pixels passed to SetHorizontalContainerWidth.
        /// </summary>
        int width = 178;
        int height = 178;

        void Awake()
        {
            playerGachaHistory = PlayerDataGetter.GetPlayerGachaHistoryInfoList();
        }

        void Start()
        {
            backBtn.onClick.AddListener(BackBtnClickHandler);
        }

        public void SetData(GachaInfo gachaInfo)
        {        
            this.gachaInfo = gachaInfo;    
            currentPlayerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.GetPlayerCharacterGroupDictionary ());     
            var mGachaDeckList = MasterData.GetMGachaDeckListByGachaId(gachaInfo.id);

            foreach (var item in mGachaDeckList)
            {
                // Only the first two characters of the group are compared, and an entry whose
                // only_for_m_character_id is 0 is open to all. For example, with group ids 10 and
                // 12, entries for 10, 0 and 15 keep the first two.
                if(item.only_for_m_character_id == currentPlayerCharacterGroup.player_character_list[0].m_character_id
                    || item.only_for_m_character_id == currentPlayerCharacterGroup.player_character_list[1].m_character_id
                    || item.only_for_m_character_id == 0)
                {
                    // Goes from the deck entry's reward id to the reward detail, then to its
                    // jacket material id, then to the material row.
                    var jacketMaterial = MasterData.GetMJacketMaterial(MasterData.GetRewardDetai(item.m_reward_id).m_jacket_material_id);
                    var GachaCollectionMaterial = GetGachaCollectionMeterial(jacketMaterial);

                    // Rarity ids outside 1 to 3 are dropped. Only the rarity 3 and rarity 2 lists
                    // are laid out below.
                    switch (GachaCollectionMaterial.jacketMaterial.m_jacket_material_rarity_id)
                    {
                        case 1:
                            jacketMaterialRarityOne.Add(GachaCollectionMaterial);
                            break;
                        case 2:
                            jacketMaterialRarityTwo.Add (GachaCollectionMaterial);
                            break;
                        case 3:
                            jacketMaterialRarityThree.Add (GachaCollectionMaterial);
                            break;
                    }
                }
            }

            // StartCoroutine runs each coroutine up to its first yield at once, and both yield
            // only after their loops. Both grids are therefore filled before SetData returns.
            StartCoroutine(SetSuperRareData(jacketMaterialRarityThree));
            StartCoroutine(gameObject.GetComponent<GachaCollectionSheetPart>().SetRareData(jacketMaterialRarityTwo));
        }

        public BELGachaCollectionMeterial GetGachaCollectionMeterial(MJacketMaterial jacketMaterial)
        {
            var gachaCollectionMeterial = new BELGachaCollectionMeterial();
            gachaCollectionMeterial.jacketMaterial = jacketMaterial;
            gachaCollectionMeterial.jacketMaterialImage = MasterData.GetMJacketMaterialImage(jacketMaterial.id);
            gachaCollectionMeterial.id = jacketMaterial.id;
            // Any nonzero m_bonus_scenario_id counts as a bonus.
            gachaCollectionMeterial.isBonus = jacketMaterial.m_bonus_scenario_id == 0 ? false : true;

            // This is a linear scan of the history values. The first record with a matching
            // material id marks the item owned and returns at once, so duplicate history records
            // change nothing.
            foreach (KeyValuePair<int, PlayerGachaHistoryInfo> kvp in playerGachaHistory)
            {
                PlayerGachaHistoryInfo playerGachaHistoryInfo = kvp.Value;

                if(playerGachaHistoryInfo.m_jacket_material_id == jacketMaterial.id)
                {
                    gachaCollectionMeterial.isOwn = true;                       
                    return gachaCollectionMeterial;
                }
            }

            gachaCollectionMeterial.isOwn = false;

            return gachaCollectionMeterial;
        }

        public IEnumerator SetSuperRareData(List<BELGachaCollectionMeterial> gachaCollectionMaterialList)
        {
            foreach (BELGachaCollectionMeterial item in gachaCollectionMaterialList)
            {
                GameObject superRareItem = GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaCollectionSheetItem", superRareGrid.transform);
                superRareItem.name = superRareItem.name + item.id.ToString();
                GachaCollectionSheetItem superRareItemScript = superRareItem.GetComponent<GachaCollectionSheetItem>();
                superRareItemScript.isSuperRare = true;
                superRareItemScript.SetData(item);
                superRareList.Add(superRareItem);
            }

            // The grid width is computed from the number of cells just created, using the 178 by
            // 178 cell size.
            SetHorizontalContainerWidth(superRareGrid, width, height, superRareList.Count, 5);
            yield return 1;
        }
            
        void BackBtnClickHandler()
        {
            ViewController.GetInstance().Back(null, true);
        }
    }
}
