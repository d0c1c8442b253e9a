/*
 * Builds the check-point screen for the current scenario check point. Start runs the scenario
 * tutorial if it is unfinished. It then turns each key material of ScenarioData.ScenarioCheckPoint
 * into a BELJacketCheckMaterial holding master data, the shop entry and ownership, and starts
 * ShowJacketItem. That coroutine creates a JacketCheckMaterialThumb for up to three materials, in
 * the coin or free container by spend code, and marks those worn by the current character group.
 * Afterwards it may play the mission animation once.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using static Game.Scenario.ScenarioData;
using Game.Tutorial;
using Game.Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.StoryPage
{
    public class JacketCheckPoint : MonoBehaviour
    {
        public GameObject coinContainer;
        public GameObject freeContainer;

        List<Game.Common.Api.Model.MCheckPointKeyMaterial> checkPointMaterialList;
        List<BELJacketCheckMaterial> jacketCheckMaterialList = new List<BELJacketCheckMaterial>();
        public Text messageText;
        /// <summary>
        /// Static, so its value carries across instances. Nothing in this class sets it true, and
        /// ShowJacketItem clears it after starting the animation, so the animation plays once per
        /// request.
        /// </summary>
        public static bool isNeedShowAnim = false;

        void Start()
        {

            if (!TutorialController.getInstance().scenarioTutorialIsEnd)
            {
                TutorialController.getInstance().ShowTutorialMain().ShowJacketCheckPointTutorial();
            }
            Dictionary<int, PlayerItem> playerItem = PlayerDataGetter.GetPlayerItemDictionary();

            #region 整理點數資訊
            // Every key material is converted here, even though ShowJacketItem displays only the
            // first three.
            checkPointMaterialList = Game.Scenario.ScenarioData.ScenarioCheckPoint.m_check_point_key_material_list;
            foreach (Game.Common.Api.Model.MCheckPointKeyMaterial checkPoint in checkPointMaterialList)
            {
                MJacketMaterial m_jacket_meterial = MasterData.GetMJacketMaterial(checkPoint.m_jacket_material_id);
                MItemShop m_item_shop = MasterData.GetMItemShopByJacketMaterialId(checkPoint.m_jacket_material_id);

                BELJacketCheckMaterial jacketCheck = new BELJacketCheckMaterial();
                jacketCheck.jacketMaterialId = checkPoint.m_jacket_material_id;
                jacketCheck.checkPointKeyMaterial = checkPoint;
                jacketCheck.jacketMaterial = m_jacket_meterial;
                jacketCheck.mItemShop = m_item_shop;
                jacketCheck.isOwn = false;

                // Owned means some player item has this material id with num above 0. Items with
                // material id 0 never match, and isOwn stays false if no item qualifies.
                foreach (KeyValuePair<int, PlayerItem> playerItemPair in playerItem)
                {
                    PlayerItem p = playerItemPair.Value;
                    if (p.m_jacket_material_id != 0 && p.m_jacket_material_id == checkPoint.m_jacket_material_id)
                    {
                        if (p.num > 0)
                        {
                            jacketCheck.isOwn = true;
                            break;
                        }
                    }
                }

                jacketCheckMaterialList.Add(jacketCheck);
            }
            #endregion

            StartCoroutine(ShowJacketItem());
        }

        IEnumerator ShowAnim()
        {
            // This 0.2 second delay comes after ShowJacketItem's one-frame wait, so the animation
            // is created after the thumbnails exist.
            yield return new WaitForSeconds(0.2f);

            GameObjectFactory.Create("Game/Common/Prefab/MissionAnim", SceneConstant.animeEffectContainer.transform);
        }

        IEnumerator ShowJacketItem()
        {
            // Worn status is judged against the player's current character group, not the event
            // character that JacketCheckMaterialThumb uses in final mode.
            PlayerCharacterGroup currentPlayerCharacterGroup =
                    Game.Common.Api.Model.BELLocalPlayerData.GetCurrentPlayerCharacterGroup(Game.Common.Data.PlayerDataGetter.GetPlayerCharacterGroupDictionary());

            int count = 0;
            foreach (BELJacketCheckMaterial jacketCheck in jacketCheckMaterialList)
            {
                bool currentWear = false;
                // Caps the display at three entries. With five key materials, entries 0 to 2 get
                // thumbnails and the rest are skipped.
                if (count >= 3)
                {
                    break;
                }

                foreach (PlayerCharacter playerCharacter in currentPlayerCharacterGroup.player_character_list)
                {
                    // A material counts as worn if any character in the group has it in the body,
                    // making or face slot.
                    if (playerCharacter.body_m_jacket_material_id == jacketCheck.jacketMaterialId ||
                         playerCharacter.making_m_jacket_material_id == jacketCheck.jacketMaterialId ||
                         playerCharacter.face_m_jacket_material_id == jacketCheck.jacketMaterialId)
                    {
                        currentWear = true;
                        break;
                    }
                }

                // Only spend code "coin" goes to coinContainer, and every other code goes to
                // freeContainer. SetData is called without isFinal, so owned thumbnails here open
                // the achievement page.
                if (jacketCheck.mItemShop.spend_code == "coin")
                {
                    GameObject jacketCheckThumb = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/JacketCheckMaterialThumb", coinContainer.transform);
                    JacketCheckMaterialThumb jacketCheckThumbScript = jacketCheckThumb.GetComponent<JacketCheckMaterialThumb>();
                    jacketCheckThumbScript.SetData(jacketCheck);
                    ActiveWearIcon(jacketCheckThumbScript, currentWear);
                }
                else
                {
                    GameObject jacketCheckThumb = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/JacketCheckMaterialThumb", freeContainer.transform);
                    JacketCheckMaterialThumb jacketCheckThumbScript = jacketCheckThumb.GetComponent<JacketCheckMaterialThumb>();
                    jacketCheckThumbScript.SetData(jacketCheck);
                    ActiveWearIcon(jacketCheckThumbScript, currentWear);
                }

                count++;
            }

            yield return 1; //Make UnityEngine's GridLayout to refresh it's position

            if (isNeedShowAnim)
            {
                StartCoroutine(ShowAnim());
                isNeedShowAnim = false;
            }
        }

        /// <summary>
        /// Shows or hides the thumbnail's wear badge, which JacketCheckMaterialThumb never sets
        /// itself.
        /// </summary>
        private void ActiveWearIcon(JacketCheckMaterialThumb thumb, bool isWear)
        {
            thumb.iconWear.gameObject.SetActive(isWear);
        }
    }
}
