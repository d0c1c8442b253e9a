/*
 * Shows a jacket material required by a story checkpoint and lets the player clear the checkpoint
 * when that material is worn. Init reads the static jacketCheck, loads the material's image,
 * rarity art and labels, then decides whether the material is worn: by the current event character
 * in event mode, or by any character in the current group otherwise. ShowJacketMission wires the
 * buttons to match: a worn material enables the check flow, which plays a mission-clear animation
 * and sends the checkpoint request when it closes; an unworn one offers a button to the jacket
 * editor. The request's callback picks the next view and unlocks the buttons.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.Scene;
using Game.Common.View;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.StoryPage
{
    public class JacketAchieveCheckPoint : MonoBehaviour
    {
        public Button cancelBtn;
        public Button checkBtn;
        public Button jacketBtn;
        public Button notAchieveCancelBtn;
        public Image topBg;
        public Image itemImage;
        public Image rareIcon;
        public Image iconOwn;
        public Text itemName;
        public Image onlyIcon;
        public Text messageText;
        public GameObject notAchieve;
        public GameObject notAchievePanel;
        public GameObject checkPanel;
        /// <summary>
        /// Static input read throughout Init; it must be assigned before Start runs, since Init
        /// dereferences it at once.
        /// </summary>
        public static BELJacketCheckMaterial jacketCheck;
        /// <summary>
        /// Group captured just before the normal checkpoint request so the result views can be
        /// given the group as it was beforehand.
        /// </summary>
        private PlayerCharacterGroup beforePlayerCharacterGroup;
        /// <summary>
        /// Blocks repeat clicks on either check handler from the first click until the request's
        /// completion handler runs.
        /// </summary>
        private bool btnCanClick = true;

        void Start()
        {
            Init();
        }

        private void Init()
        {
            // Material type selects the asset bundle for the image: 1 logo, 2 effect, 3 make, 4
            // face, 5 body, 6 background; any other type loads no image.
            switch (jacketCheck.jacketMaterial.type)
            {
                case 3:
                    SetItemImage(AssetBundleName.make, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                case 4:
                    SetItemImage(AssetBundleName.face, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                case 5:
                    SetItemImage(AssetBundleName.body, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                case 1:
                    SetItemImage(AssetBundleName.logo, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                case 2:
                    SetItemImage(AssetBundleName.effect, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                case 6:
                    SetItemImage(AssetBundleName.background, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                default:
                    break;
            }

            string rareIconName = string.Empty;
            string bgName = string.Empty;
            // Rarity ids 1, 2 and 3 choose the N, R and SR background and icon sprite names; any
            // other id leaves both names empty.
            if (jacketCheck.jacketMaterial.m_jacket_material_rarity_id == 1)
            {
                rareIconName = "NomalIcon";
                bgName = "keyItemBG_N";
            }
            else if (jacketCheck.jacketMaterial.m_jacket_material_rarity_id == 2)
            {
                rareIconName = "RegulrIcon";
                bgName = "keyItemBG_R";
            }
            else if (jacketCheck.jacketMaterial.m_jacket_material_rarity_id == 3)
            {
                rareIconName = "SRIcon";
                bgName = "keyItemBG_SR";
            }
            topBg.sprite = Game.Util.PrefabImage.Get("Game/Main/StoryPage/Prefab/Image/" + bgName);
            rareIcon.sprite = Game.Util.PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + rareIconName);
            this.iconOwn.gameObject.SetActive(jacketCheck.isOwn);

            // When only_m_character_id is nonzero, that character's name-only sprite is shown;
            // with 0 the icon is left as the prefab set it.
            if (jacketCheck.jacketMaterial.only_m_character_id != 0)
            {
                string characterResourceName = MasterData.GetMcharacter(jacketCheck.jacketMaterial.only_m_character_id).image_resource_name;
                onlyIcon.sprite = Game.Util.PrefabImage.Get("Game/Main/Shop/Prefab/Image/" + characterResourceName + "_name_only");
                onlyIcon.gameObject.SetActive(true);
            }
            itemName.text = jacketCheck.mItemShop.name;

            PlayerCharacterGroup playerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.GetPlayerCharacterGroupDictionary());
            bool isUsing = false;
            // In event mode only the current event character's body, making and face materials are
            // compared; otherwise the loop stops at the first character in the group wearing the
            // material in any of those three slots.
            if (Game.Events.Jacket.EventInstance.GetInstance().isEvent)
            {
                EventCharacter eCharacter = Game.Events.Jacket.EventInstance.GetInstance().GetCurrentEventCharacter();
                if (eCharacter.body_m_jacket_material_id == jacketCheck.jacketMaterialId ||
                    eCharacter.making_m_jacket_material_id == jacketCheck.jacketMaterialId ||
                    eCharacter.face_m_jacket_material_id == jacketCheck.jacketMaterialId)
                {
                    isUsing = true;
                }
            }
            else
            {
                foreach (PlayerCharacter playerCharacter in playerCharacterGroup.player_character_list)
                {
                    if (playerCharacter.body_m_jacket_material_id == jacketCheck.jacketMaterialId ||
                        playerCharacter.making_m_jacket_material_id == jacketCheck.jacketMaterialId ||
                        playerCharacter.face_m_jacket_material_id == jacketCheck.jacketMaterialId)
                    {
                        isUsing = true;
                        break;
                    }
                }
            }
            ShowJacketMission(isUsing);
        }

        /// <summary>
        /// Adds a new sprite setter component on every call and passes the enum name as the bundle
        /// name, so AssetBundleName.face becomes face.
        /// </summary>
        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            AssetBundleSpriteSetter spriteSetter = this.gameObject.AddComponent<AssetBundleSpriteSetter>();
            spriteSetter.CreateSprite(type.ToString(), sourcName, itemImage);
        }

        /// <summary>
        /// Listeners are added here rather than in Start, so only the buttons of the panel being
        /// shown get handlers; check and jacket buttons route to event or normal handlers by event
        /// mode.
        /// </summary>
        private void ShowJacketMission(bool isUsing)
        {
            if (isUsing)
            {
                //使っているジャケット素材
                cancelBtn.onClick.AddListener(CancelBtnOnClickHandler);
                if (!Game.Events.Jacket.EventInstance.GetInstance().isEvent)
                {
                    checkBtn.onClick.AddListener(CheckBtnOnClickHandler);
                }
                else
                {
                    checkBtn.onClick.AddListener(EventCheckBtnOnClickHandler);
                }
                messageText.text = LanguageJP.STORYPAGE_JACKETCHECK_ACHIEVE_MESSAGETEXT_USEJACKET;
            }
            else
            {
                //使っていないジャケット素材
                if (!Game.Events.Jacket.EventInstance.GetInstance().isEvent)
                {
                    jacketBtn.onClick.AddListener(JacketBtnClickHandler);
                }
                else
                {
                    jacketBtn.onClick.AddListener(EventJacketBtnClickHandler);
                }
                notAchieveCancelBtn.onClick.AddListener(CancelBtnOnClickHandler);
                messageText.text = LanguageJP.STORYPAGE_JACKETCHECK_ACHIEVE_MESSAGETEXT_NOTUSEJACKET;
            }
            // checkPanel is shown for a worn material; notAchieve and notAchievePanel are shown
            // otherwise.
            checkPanel.SetActive(isUsing);
            notAchieve.SetActive(!isUsing);
            notAchievePanel.SetActive(!isUsing);
            btnCanClick = true;
        }

        /// <summary>
        /// ジャケット画面
        /// </summary>
        private void JacketBtnClickHandler()
        {
            StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer, true);
        }
        /// <summary>
        /// 個別ジャケット
        /// </summary>
        private void EventJacketBtnClickHandler()
        {
            StackViewFactory.Create("Game/Events/Jacket/Prefab/EventJacketEdit", SceneConstant.sceneContainer.pageContainer, true);
        }
        
        /// <summary>
        /// Goes back one view through ViewController; both cancel buttons use it.
        /// </summary>
        private void CancelBtnOnClickHandler()
        {
            ViewController.GetInstance().Back(null, true);
        }

        /// <summary>
        /// Event-mode check: btnCanClick drops further clicks, then the mission-clear animation is
        /// created and its close handler sends the event checkpoint request.
        /// </summary>
        private void EventCheckBtnOnClickHandler()
        {
            if (!btnCanClick)
            {
                return;
            }
            btnCanClick = false;

            GameObject missionClearAnim = GameObjectFactory.Create(
                "Game/Common/Prefab/MissionClearAnim",
                SceneConstant.animeEffectContainer.transform);

            MissionClearAnim missionClearAnimComponent
                = missionClearAnim.GetComponent<MissionClearAnim>();

            missionClearAnimComponent.closeHandler
                = new MissionClearAnim.CloseHandlerDelegate(
                    CloseMissionClearAnimEvent);
        }

        /// <summary>
        /// Sends the event checkpoint material id; checkBtn stays disabled until the completion
        /// handler runs.
        /// </summary>
        private void CloseMissionClearAnimEvent()
        {
            BELScenarioEventsCheckpointLogic scenarioEventsCheckpointLogic
                = base.gameObject.AddComponent<BELScenarioEventsCheckpointLogic>();
            scenarioEventsCheckpointLogic.m_event_check_point_material_id
                = jacketCheck.eventCheckPointMaterial.m_event_check_point_material_id;
            scenarioEventsCheckpointLogic.functionDel = this.BELEventScenarioCheckpointCompleteHandler;
            scenarioEventsCheckpointLogic.launch = true;
            this.checkBtn.enabled = false;
        }

        /// <summary>
        /// On success opens BonusScenario with a null earlier group when the response names a bonus
        /// scenario file, otherwise the event ticket check view. Buttons are unlocked whether or
        /// not the request succeeded.
        /// </summary>
        private void BELEventScenarioCheckpointCompleteHandler(bool succeed, object obj)
        {
            BELResponse bELResponse = obj as BELResponse;

            if (succeed)
            {
                if (!string.IsNullOrEmpty(bELResponse.API_INFO.bonus_utage_file_name))
                {
                    GameObject bonusScenario = StackViewFactory.Create("Game/Main/StoryPage/Prefab/BonusScenario", SceneConstant.sceneContainer.pageContainer, true).gameObject;

                    BonusScenario bonusComponent = bonusScenario.GetComponent<BonusScenario>();
                    bonusComponent.SetData(bELResponse.API_INFO, null);
                }
                else
                {
                    StackViewFactory.Create("Game/Events/StoryPage/Prefab/EventTicketCheck", SceneConstant.sceneContainer.pageContainer, true);
                }
            }
            this.checkBtn.enabled = true;
            btnCanClick = true;
        }

        /// <summary>
        /// Normal-mode counterpart of EventCheckBtnOnClickHandler, differing only in the close
        /// handler it installs.
        /// </summary>
        private void CheckBtnOnClickHandler()
        {
            if (!btnCanClick)
            {
                return;
            }
            btnCanClick = false;

            GameObject missionClearAnim = GameObjectFactory.Create(
                "Game/Common/Prefab/MissionClearAnim",
                SceneConstant.animeEffectContainer.transform);

            MissionClearAnim missionClearAnimComponent
                = missionClearAnim.GetComponent<MissionClearAnim>();

            missionClearAnimComponent.closeHandler
                = new MissionClearAnim.CloseHandlerDelegate(
                    CloseMissionClearAnim);
        }

        private void CloseMissionClearAnim()
        {
            // Read before the request so the result views receive the group as it was before the
            // checkpoint was sent.
            beforePlayerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.GetPlayerCharacterGroupDictionary());

            BELScenarioCheckpointLogic scenarioChecopointLogic
                = base.gameObject.AddComponent<BELScenarioCheckpointLogic>();
            scenarioChecopointLogic.checkPointKeyMaterialId
                = jacketCheck.checkPointKeyMaterial.m_check_point_key_material_id;
            scenarioChecopointLogic.functionDel = this.BELScenarioCheckpointCompleteHandler;
            scenarioChecopointLogic.launch = true;
            this.checkBtn.enabled = false;
        }

        /// <summary>
        /// Routes in order: a bonus scenario file opens BonusScenario, else is_favor_up opens
        /// StoryResult with the earlier group and the heart effect enabled, else TicketCheck.
        /// Buttons are unlocked after any outcome.
        /// </summary>
        private void BELScenarioCheckpointCompleteHandler(bool succeed, object obj)
        {
            BELResponse bELResponse = obj as BELResponse;
            if (succeed)
            {
                if (!string.IsNullOrEmpty(bELResponse.API_INFO.bonus_utage_file_name))
                {
                    GameObject bonusScenario = StackViewFactory.Create("Game/Main/StoryPage/Prefab/BonusScenario", SceneConstant.sceneContainer.pageContainer, true).gameObject;
                    BonusScenario bonusComponent = bonusScenario.GetComponent<BonusScenario>();
                    bonusComponent.SetData(bELResponse.API_INFO, beforePlayerCharacterGroup);
                }
                else if (bELResponse.API_INFO.is_favor_up)
                {
                    GameObject storyResult = StackViewFactory.Create("Game/Main/StoryPage/Prefab/StoryResult", SceneConstant.sceneContainer.pageContainer, true).gameObject;
                    StoryResult storyResultComponent = storyResult.GetComponent<StoryResult>();
                    storyResultComponent.SetBeforePlayerCharacterGroup(beforePlayerCharacterGroup);
                    storyResultComponent.canShowHeartEffect = true;
                }
                else
                {
                    StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck", SceneConstant.sceneContainer.pageContainer, true);
                }
            }
            this.checkBtn.enabled = true;
            btnCanClick = true;
        }

        /// <summary>
        /// Shows the shared header each time this page becomes active.
        /// </summary>
        private void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }

        void OnDestory()
        {
            cancelBtn.onClick.RemoveAllListeners();
            notAchieveCancelBtn.onClick.RemoveAllListeners();
            checkBtn.onClick.RemoveAllListeners();
            jacketBtn.onClick.RemoveAllListeners();
        }
    }
}
