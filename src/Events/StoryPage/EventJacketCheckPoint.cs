/*
 * Builds the jacket-material panel of an event story checkpoint. Start pairs each checkpoint key
 * material with its master jacket and shop entries and flags whether the player owns it. The
 * ShowJacketItem coroutine then turns at most two of these records into thumbnails, placing each
 * in the coin or free container according to how its shop entry is paid for. The static
 * isNeedShowAnim flag is read once, after the thumbnails are placed, and then cleared, so setting
 * it true before this page starts plays the mission animation for a single visit.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Common.ConstDef;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Scene;
using Game.Common.View;
using Game.Common.Api.Model;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Module;
using Game.Common.Api.BusinessEntities;
using Game.Common.Sound;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Events.Jacket;
using Game.Scenario;
using Game.Main.StoryPage;
using UnityEngine.UI;
using Game.Common;

namespace Game.Events.StoryPage
{
    public class EventJacketCheckPoint : MonoBehaviour
    {
        public GameObject coinContainer;
        public GameObject freeContainer;
        public Text messageText;
        /// <summary>
        /// Static, so it outlives this page; ShowJacketItem consumes it and resets it to false, so
        /// one setting triggers one animation.
        /// </summary>
        public static bool isNeedShowAnim = false;
        private List<MEventsCheckPointKeyMaterial> checkPointMaterialList;
        /// <summary>
        /// Filled in Start in the same order as the checkpoint's material list, and that order
        /// decides which two materials get thumbnails.
        /// </summary>
        private List<BELJacketCheckMaterial> jacketCheckMaterialList = new List<BELJacketCheckMaterial>();

        void Start()
        {
            EventInstance.GetInstance().CreateBgSprite(transform);

            // Fetched once, before the loop, and scanned again for every checkpoint material.
            Dictionary<int, PlayerItem> playerItemList = PlayerDataGetter.GetPlayerItemDictionary();

            checkPointMaterialList = ScenarioData.ScenarioEventsCheckPoint.m_check_point_key_material_list;
            foreach (var checkPointMaterial in checkPointMaterialList)
            {
                MJacketMaterial matchedJM = MasterData.GetMJacketMaterial(checkPointMaterial.m_jacket_material_id);
                MItemShop matchedItemShop = MasterData.GetMItemShopByJacketMaterialId(checkPointMaterial.m_jacket_material_id);
                BELJacketCheckMaterial jacketCheckMaterial = new BELJacketCheckMaterial();
                jacketCheckMaterial.jacketMaterialId = checkPointMaterial.m_jacket_material_id;
                jacketCheckMaterial.eventCheckPointMaterial = checkPointMaterial;
                jacketCheckMaterial.jacketMaterial = matchedJM;
                jacketCheckMaterial.mItemShop = matchedItemShop;
                // Ownership starts false and flips only when the scan below finds a match.
                jacketCheckMaterial.isOwn = false;
                foreach (var playerItem in playerItemList)
                {
                    PlayerItem item = (PlayerItem)playerItem.Value;
                    // A player item counts only if its jacket material id is non-zero, equals this
                    // material's id and its count is above zero; e.g. an item with id 12 and num 0
                    // leaves material 12 unowned, and the first qualifying item ends the scan.
                    if (item.m_jacket_material_id != 0 &&
                        item.m_jacket_material_id == checkPointMaterial.m_jacket_material_id && item.num > 0)
                    {
                        jacketCheckMaterial.isOwn = true;
                        break;
                    }
                }
                jacketCheckMaterialList.Add(jacketCheckMaterial);
            }
            // Thumbnails are built in a coroutine so that the one-frame wait before the optional
            // animation comes after they exist.
            StartCoroutine(ShowJacketItem());
        }

        private System.Collections.IEnumerator ShowJacketItem()
        {
            EventCharacter eventCharacter = EventInstance.GetInstance().GetCurrentEventCharacter();
            int count = 0;
            foreach (BELJacketCheckMaterial jacketCheck in jacketCheckMaterialList)
            {
                bool currentWear = false;
                // Caps the output at two thumbnails across both containers: with three materials,
                // the third is skipped whatever its spend code.
                if (count >= 2) break;
                // A material is marked as worn when it equals any of the current event character's
                // body, making or face jacket material ids.
                if (eventCharacter.body_m_jacket_material_id == jacketCheck.jacketMaterialId ||
                    eventCharacter.making_m_jacket_material_id == jacketCheck.jacketMaterialId ||
                    eventCharacter.face_m_jacket_material_id == jacketCheck.jacketMaterialId)
                {
                    currentWear = true;
                }
                // Only a spend_code of exactly "coin" goes to coinContainer; every other code goes
                // to freeContainer. mItemShop is read without a null check, so each checkpoint
                // material needs a matching shop entry.
                if (jacketCheck.mItemShop.spend_code == "coin")
                {
                    GameObject jacketCheckThumb = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/JacketCheckMaterialThumb",
                        coinContainer.transform);
                    JacketCheckMaterialThumb jacketCheckThumbScript = jacketCheckThumb.GetComponent<JacketCheckMaterialThumb>();
                    jacketCheckThumbScript.SetData(jacketCheck, false);
                    ActiveWearIcon(jacketCheckThumbScript, currentWear);
                }
                else
                {
                    GameObject jacketCheckThumb = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/JacketCheckMaterialThumb",
                        freeContainer.transform);
                    JacketCheckMaterialThumb jacketCheckThumbScript = jacketCheckThumb.GetComponent<JacketCheckMaterialThumb>();
                    jacketCheckThumbScript.SetData(jacketCheck, false);
                    ActiveWearIcon(jacketCheckThumbScript, currentWear);
                }
                count++;
            }
            // Yielding a plain value makes Unity resume the coroutine on the next frame, after the
            // thumbnails have been created.
            yield return 1;
            if (isNeedShowAnim)
            {
                StartCoroutine(ShowAnim());
                isNeedShowAnim = false;
            }
        }

        private void ActiveWearIcon(JacketCheckMaterialThumb thumb, bool isWear)
        {
            thumb.iconWear.gameObject.SetActive(isWear);
        }

        private System.Collections.IEnumerator ShowAnim()
        {
            // Waits 0.2 seconds before placing the mission animation in the shared effect
            // container.
            yield return new WaitForSeconds(0.2f);
            GameObjectFactory.Create("Game/Common/Prefab/MissionAnim", SceneConstant.animeEffectContainer.transform);
        }
    }
}
