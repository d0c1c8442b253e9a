/*
 * Bottom panel for a secret unlocked by fan count and favor points. Awake works out which list
 * entry of the current character group is the left character. SetData reads the matching member's
 * fan_num and favor_point and compares both with the secret's targets. It then shows either the
 * clear panel (view or open button) or the unclear panel (use-item and live buttons). Opening
 * succeeds through BELOpenSecretLogic, then rewires the button to viewing, plays the parent's
 * animation and refreshes the SecretScenario grid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Api.BusinessEntities;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Scenario;
using Game.Util;

namespace Game.Main.StoryPage
{
    public class SecretDetailFanFavorSecret : MonoBehaviour
    {
        public Text favorUseName;
        public Text targetFavorvalue;
        public Text currentFavorValue;

        public Text fansUseName;
        public Text targetFansNum;
        public Text currentFansNum;

        public GameObject unClearPanel;
        public Button itemUseBtn;
        public Button liveBtn;

        public GameObject clearPanel;
        public Button viewBtn;

        public delegate void CloseParentClick();
        /// <summary>
        /// Set by the owning dialog; called after the item or live flow has handed off to another
        /// dialog or page.
        /// </summary>
        public CloseParentClick closeParentClickHandler;

        public delegate void ShowAnimaDelegate();
        /// <summary>
        /// Called only after the secret has been opened successfully.
        /// </summary>
        public ShowAnimaDelegate showAnima;

        private MCharacterSecretInfo characterSecretInfo;
        private PlayerCharacterGroup currentPlayerCharacterGroup;
        /// <summary>
        /// Positions of the left and right members in player_character_list, set once in Awake.
        /// </summary>
        private int leftPersonIndex;
        private int rightPersonIndex;

        void Awake()
        {
            currentPlayerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.GetPlayerCharacterGroupDictionary());
            // player_character_list must hold at least two entries here and in SetData. If entry 0
            // is the left character, left is 0 and right is 1; otherwise they are swapped.
            if (currentPlayerCharacterGroup.left_m_character_id == currentPlayerCharacterGroup.player_character_list[0].m_character_id)
            {
                leftPersonIndex = 0;
                rightPersonIndex = 1;
            }
            else
            {
                leftPersonIndex = 1;
                rightPersonIndex = 0;
            }
        }

        void Start()
        {

        }
        public void SetData(MCharacterSecretInfo characterSecretInfo)
        {
            this.characterSecretInfo = characterSecretInfo;
            PlayerCharacter leftPerson = currentPlayerCharacterGroup.player_character_list[leftPersonIndex];
            PlayerCharacter rightPerson = currentPlayerCharacterGroup.player_character_list[rightPersonIndex];
            // These master records are used only for their display name.
            MCharacter leftUserName = MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[leftPersonIndex].m_character_id);
            MCharacter rightUserName = MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[rightPersonIndex].m_character_id);

            // If the secret's character is neither member, both current values stay 0 and the
            // names stay blank, so any positive target leaves the secret unclear.
            int fanNum = 0;
            int favorPoint = 0;
            if (characterSecretInfo.m_character_id == leftPerson.m_character_id)
            {
                fanNum = leftPerson.fan_num;
                this.fansUseName.text = leftUserName.name;
                favorPoint = leftPerson.favor_point;
                this.favorUseName.text = leftUserName.name;
            }
            else if (characterSecretInfo.m_character_id == rightPerson.m_character_id)
            {
                fanNum = rightPerson.fan_num;
                this.fansUseName.text = rightUserName.name;
                favorPoint = rightPerson.favor_point;
                this.favorUseName.text = rightUserName.name;
            }
            else
            {
                fanNum = 0;
                this.fansUseName.text = string.Empty;

                favorPoint = 0;
                this.favorUseName.text = string.Empty;
            }
            // Targets are shown as a plain favor number and a fan count formatted by
            // NumberThreeSprite.
            this.targetFavorvalue.text = characterSecretInfo.favor_point.ToString();
            this.targetFansNum.text = NumberFormat.NumberThreeSprite(characterSecretInfo.fan_num);
            //如果数值都满足条件
            if (favorPoint >= characterSecretInfo.favor_point && fanNum >= characterSecretInfo.fan_num)
            {
                // Both comparisons are inclusive: favor 120 against a target of 100, with fans
                // 5000 against 5000, counts as clear.
                this.clearPanel.SetActive(true);
                this.unClearPanel.SetActive(false);
                //已经读过
                if (characterSecretInfo.has_read == 1)
                {
                    // has_read 1 means already opened, so the button plays the scenario; any other
                    // value makes it request opening.
                    this.viewBtn.GetComponentInChildren<Text>().text = LanguageJP.STORYPAGE_SECRETDETAIL_VIEWSECRET;
                    this.viewBtn.onClick.AddListener(ViewBtnClickViewHandler);
                }
                else
                {
                    this.viewBtn.onClick.AddListener(ViewBtnClickOpenHandler);
                    this.viewBtn.GetComponentInChildren<Text>().text = LanguageJP.STORYPAGE_SECRETDETAIL_OPENSECRET;
                }
                // Values that meet their target go through the FANFAVORSECRET format; unmet values
                // below are shown bare.
                this.currentFavorValue.text = string.Format(LanguageJP.STORYPAGE_SECRETDETAIL_FANFAVORSECRET, NumberFormat.NumberThreeSprite(favorPoint));
                this.currentFansNum.text = string.Format(LanguageJP.STORYPAGE_SECRETDETAIL_FANFAVORSECRET, NumberFormat.NumberThreeSprite(fanNum));
            }
            else
            {
                this.clearPanel.SetActive(false);
                this.unClearPanel.SetActive(true);
                // Only the unclear branch wires these two buttons; OnDestroy clears all three
                // buttons' listeners.
                this.itemUseBtn.onClick.AddListener(ItemUseBtnClickHandler);
                this.liveBtn.onClick.AddListener(LiveBtnClickHandler);
                if (favorPoint >= characterSecretInfo.favor_point)
                {
                    this.currentFavorValue.text = string.Format(LanguageJP.STORYPAGE_SECRETDETAIL_FANFAVORSECRET, NumberFormat.NumberThreeSprite(favorPoint));
                }
                else
                {
                    // An unmet favor value uses plain ToString, while an unmet fan count still
                    // goes through NumberThreeSprite.
                    this.currentFavorValue.text = favorPoint.ToString();
                }

                if (fanNum >= characterSecretInfo.fan_num)
                {
                    this.currentFansNum.text = string.Format(LanguageJP.STORYPAGE_SECRETDETAIL_FANFAVORSECRET, NumberFormat.NumberThreeSprite(fanNum));
                }
                else
                {
                    this.currentFansNum.text = NumberFormat.NumberThreeSprite(fanNum);
                }
            }
        }

        private void ViewBtnClickViewHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound", null);

            // Hands the secret's scenario type, file path and name to PlaySingle, then destroys
            // the SecretDetailDlg found by name under the UI container, if one is present.
            ScenarioController.GetInstance().PlaySingle(characterSecretInfo.scenario_type, characterSecretInfo.utage_file_path, characterSecretInfo.utage_file_name,
                Scenario.ScenarioEntrance.None, null, true);
            Transform parent = SceneConstant.UIContainer.transform.FindChild("SecretDetailDlg");
            if (parent != null)
            {
                Destroy(parent.gameObject);
            }
        }

        private void ViewBtnClickOpenHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound", null);
            // The request is configured with character_secret_id and functionDel before launch is
            // set to true; the result comes back in OpenSecretFinished.
            BELOpenSecretLogic openSecret = gameObject.AddComponent<BELOpenSecretLogic>();
            openSecret.character_secret_id = characterSecretInfo.m_character_secret_id;
            openSecret.functionDel = OpenSecretFinished;
            openSecret.launch = true;
        }

        private void OpenSecretFinished(bool succeed, object obj)
        {
            // On failure nothing changes, and the open handler stays bound.
            if (succeed)
            {
                // Dropping the open handler means the next tap views the secret instead of
                // requesting it again.
                this.viewBtn.onClick.RemoveAllListeners();
                this.viewBtn.GetComponentInChildren<Text>().text = LanguageJP.STORYPAGE_SECRETDETAIL_VIEWSECRET;
                this.viewBtn.onClick.AddListener(ViewBtnClickViewHandler);

                if (showAnima != null)
                {
                    showAnima();
                }
                // The SecretScenario page is found by object name; the refresh is skipped if it is
                // absent.
                Transform parent = SceneConstant.sceneContainer.pageContainer.FindChild("SecretScenario");
                if (parent != null)
                {
                    parent.GetComponent<SecretScenario>().RefreshGrid();
                }
            }
        }

        private void ItemUseBtnClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound", null);
            // The first FavorPointUp item with a positive count goes to a new FavorUpItemDlg, the
            // parent closes, and the method returns.
            List<BELPlayerItem> belPlayerItemList = BELLocalPlayerData.GetBELPlayerItemFromMItem();
            foreach (BELPlayerItem item in belPlayerItemList)
            {
                if (item.item_type == (int)ItemType.FavorPointUp && item.num > 0)
                {
                    GameObject favorUpItemDlg = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/FavorUpItemDlg", SceneConstant.UIContainer.transform);
                    FavorUpItemDlg favorUpItem = favorUpItemDlg.GetComponent<FavorUpItemDlg>();
                    favorUpItem.SetData(item);
                    if (closeParentClickHandler != null)
                    {
                        closeParentClickHandler();
                    }
                    return;
                }
            }
            // No usable item: if master data defines a FavorPointUp item, the shortage dialog
            // opens for it; the parent closes either way.
            MItem require = MasterData.GetMItemByType((int)ItemType.FavorPointUp);
            if (require != null)
            {
                GameObject itemLack = GameObjectFactory.Create("Game/Main/Menu/Prefab/ItemUseLackDlg", SceneConstant.UIContainer.transform);
                Menu.ItemUseLackDlg itemUseLackDlg = itemLack.GetComponent<Menu.ItemUseLackDlg>();
                itemUseLackDlg.SetData(require);
            }

            if (closeParentClickHandler != null)
            {
                closeParentClickHandler();
            }
        }
        private void LiveBtnClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound", null);
            // The guest list is emptied before new guests are requested.
            PlayerSenceData.hadPKGuestList.Clear();
            this.LivePKDataInit();
        }
        void LivePKDataInit()
        {
            // The result arrives in GuestPlayerLogicCallBack; on failure the panel stays open.
            BELGuestPlayerListLogic guestPlayerList = this.gameObject.AddComponent<BELGuestPlayerListLogic>();
            guestPlayerList.functionDel = this.GuestPlayerLogicCallBack;
            guestPlayerList.launch = true;
        }

        private void GuestPlayerLogicCallBack(bool success, object obj)
        {
            if (success)
            {
                // The Live page is created first, and only then is the parent dialog closed.
                StackViewFactory.Create("Game/Main/Live/Prefab/Live", SceneConstant.sceneContainer.pageContainer, true);
                if (closeParentClickHandler != null)
                {
                    closeParentClickHandler();
                }
            }
        }
        void OnDestroy()
        {
            // RemoveAllListeners also drops any listeners other code added to these buttons.
            this.viewBtn.onClick.RemoveAllListeners();
            this.itemUseBtn.onClick.RemoveAllListeners();
            this.liveBtn.onClick.RemoveAllListeners();
        }
    }
}
