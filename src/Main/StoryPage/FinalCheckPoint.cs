/*
 * Fills the final checkpoint screen for the current two-character group and handles its buttons.
 * Start opens the detail popup once if the static flag asks for it, wires the buttons and runs
 * SetData. SetData places the group's characters left and right, draws each one's favor heart,
 * face and fan count, then picks the leading character and passes the ending rank from
 * GetEndingMessage to SetPlayerEnding. The favor button opens an item dialog, and the fan button
 * fetches guest players before opening the live view. The ending button asks for confirmation
 * before starting the ending through a server logic component whose callback chooses the next
 * view.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.View;
using Game.Scenario;
using Game.Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ファイナルチェックポイント
/// </summary>
namespace Game.Main.StoryPage
{
    public class FinalCheckPoint : MonoBehaviour
    {
        /// <summary>
        /// Group read in SetData and used only there to fill both panels and pick the ending.
        /// </summary>
        private PlayerCharacterGroup currentPlayerCharacterGroup;
        /// <summary>
        /// Static, so it outlives instances: while true, the next Start opens FinalDetailPopup
        /// automatically and resets the flag, so the popup appears only once until the flag is set
        /// true again.
        /// </summary>
        public static bool isFirstEntry = false;
        public Button favorUpBtn;//好感度UP
        public Button fanUpBtn;//ファンUP
        public Button endingBtn;

        public Image favorHeart_left;
        public Text favorValueText_left;
        public Image charaFace_left;
        public Image face_left;
        public Image charaName_left;
        public Text fanNum_left;

        public Image favorHeart_right;
        public Text favorValueText_right;
        public Image charaFace_right;
        public Image face_right;
        public Image charaName_right;
        public Text fanNum_right;

        public Image finalMission;
        public GameObject titleText;
        public Text fansTextValue;
        public Text finalFavor;
        public Text finalFan;
        public Text messageTipText;
        public Button specialDetailBtn;
        public GameObject specialMission;
        public GameObject goodMission;
        public Text favorGoodValue;

        /// <summary>
        /// Positions in player_character_list of the characters shown in the left and right panels;
        /// set in SetData.
        /// </summary>
        int leftCharacterIndex;
        int rightCharacterIndex;

        void Start()
        {
            if (isFirstEntry)
            {
                GameObjectFactory.Create("Game/Main/StoryPage/Prefab/FinalDetailPopup", SceneConstant.UIContainer.transform);
                isFirstEntry = false;
            }
            favorUpBtn.onClick.AddListener(FavorUpBtnOnClickHandler);
            fanUpBtn.onClick.AddListener(FanUpBtnOnClickHandler);
            endingBtn.onClick.AddListener(EndingBtnOnClickHandler);
            specialDetailBtn.onClick.AddListener(OpenDetailPopupClickHandler);
            // SetData is a coroutine whose only yield is at its end, so all of the UI is filled
            // during this call.
            StartCoroutine(SetData());
        }

        /// <summary>
        /// Indexes entries 0 and 1 of player_character_list, so the current group must hold at
        /// least two characters.
        /// </summary>
        public IEnumerator SetData()
        {
            currentPlayerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.GetPlayerCharacterGroupDictionary());

            // The entry whose id equals left_m_character_id goes on the left; if entry 0 does not
            // match, entry 1 is put on the left without being compared.
            if (currentPlayerCharacterGroup.left_m_character_id == currentPlayerCharacterGroup.player_character_list[0].m_character_id)
            {
                leftCharacterIndex = 0;
                rightCharacterIndex = 1;
            }
            else
            {
                leftCharacterIndex = 1;
                rightCharacterIndex = 0;
            }

            var aPlayer = currentPlayerCharacterGroup.player_character_list[leftCharacterIndex];
            var bPlayer = currentPlayerCharacterGroup.player_character_list[rightCharacterIndex];
            MCharacter aCharacter = MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[leftCharacterIndex].m_character_id);
            MCharacter bCharacter = MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[rightCharacterIndex].m_character_id);

            // Heart sprite and scale come from the favor band, so favor 45 gives level 60, sprite
            // heart_60 and a scale of 0.6 on all axes.
            float charaALevel = this.GetPointLevel(aPlayer.favor_point);
            float charaAScale = charaALevel / 100;
            this.favorHeart_left.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/heart_{0}", charaALevel.ToString()));
            this.favorHeart_left.transform.localScale = new Vector3(charaAScale, charaAScale, charaAScale);
            // SetNativeSize resizes the name image to the pixel size of the sprite just assigned.
            this.charaName_left.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", aCharacter.image_resource_name));
            this.charaName_left.SetNativeSize();
            this.charaFace_left.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_0", aCharacter.image_resource_name));
            // Favor of 30 or less yields an empty suffix and hides the face overlay, while favor
            // 45 loads the character's resource name followed by _30.
            string aFaceImageName = GetFaceImage(aPlayer.favor_point);
            if (!string.IsNullOrEmpty(aFaceImageName))
            {
                this.face_left.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}{1}", aCharacter.image_resource_name, aFaceImageName));
            }
            else
            {
                this.face_left.gameObject.SetActive(false);
            }
            this.favorValueText_left.text = aPlayer.favor_point + "%";
            this.fanNum_left.text = NumberFormat.NumberThreeSprite(aPlayer.fan_num);

            // Same steps as the left side, applied to the right panel.
            float charaBLevel = GetPointLevel(bPlayer.favor_point);
            float charaBScale = charaBLevel / 100;
            this.favorHeart_right.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/heart_{0}", charaBLevel.ToString()));
            this.favorHeart_right.transform.localScale = new Vector3(charaBScale, charaBScale, charaBScale);
            this.charaName_right.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", bCharacter.image_resource_name));
            this.charaName_right.SetNativeSize();
            this.charaFace_right.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_0", bCharacter.image_resource_name));
            string bFaceImageName = GetFaceImage(bPlayer.favor_point);
            if (!string.IsNullOrEmpty(bFaceImageName))
            {
                this.face_right.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}{1}", bCharacter.image_resource_name, bFaceImageName));
            }
            else
            {
                this.face_right.gameObject.SetActive(false);
            }
            this.favorValueText_right.text = bPlayer.favor_point + "%";
            this.fanNum_right.text = NumberFormat.NumberThreeSprite(bPlayer.fan_num);

            this.fansTextValue.text = string.Format(LanguageJP.STORY_FINALCHECKPOINT_FANSTEXTVALUE, aCharacter.name, bCharacter.name);

            // The smaller of the two fan counts is tested against the fan threshold, so both
            // characters must reach it: fans 500 and 300 give 300.
            var funnum = (aPlayer.fan_num > bPlayer.fan_num ? bPlayer.fan_num : aPlayer.fan_num);

            // The character with higher favor decides the ending; on equal favor the larger fan
            // count wins, then the lower m_character_id. The rank always uses the winner's favor
            // and the smaller fan count, e.g. both at favor 80 with fans 500 and 300 picks the
            // left one and calls GetEndingMessage(80, 300).
            string endingStr = string.Empty;
            if (aPlayer.favor_point > bPlayer.favor_point)
            {
                endingStr = GetEndingMessage(aPlayer.favor_point, funnum);
                SetPlayerEnding(endingStr, aCharacter);
            }
            else if (aPlayer.favor_point == bPlayer.favor_point)
            {
                endingStr = GetEndingMessage(aPlayer.favor_point, funnum);
                if (aPlayer.fan_num > bPlayer.fan_num)
                {
                    SetPlayerEnding(endingStr, aCharacter);
                }
                else if (aPlayer.fan_num == bPlayer.fan_num)
                {
                    if (aPlayer.m_character_id < bPlayer.m_character_id)
                    {
                        SetPlayerEnding(endingStr, aCharacter);
                    }
                    else
                    {
                        SetPlayerEnding(endingStr, bCharacter);
                    }
                }
                else
                {
                    SetPlayerEnding(endingStr, bCharacter);
                }
            }
            else
            {
                endingStr = GetEndingMessage(bPlayer.favor_point, funnum);
                SetPlayerEnding(endingStr, bCharacter);
            }
            // Unity treats a yielded integer as a wait of one frame, after which the coroutine
            // ends.
            yield return 1;
        }

        /// <summary>
        /// Special and Good both show the special-mission panel with the special favor and fan
        /// thresholds; Special also swaps the finalMission sprite and uses its own title, while
        /// Good's title names Special as the next target. Any other string, Bad or empty, shows the
        /// good-mission panel with only the good favor threshold and a message built from the rank
        /// string alone.
        /// </summary>
        private void SetPlayerEnding(string endStr, MCharacter character)
        {
            var endCondition = MasterData.GetFirstEndingCondition();
            if (endStr == "Special")
            {
                specialMission.SetActive(true);
                goodMission.SetActive(false);
                titleText.GetComponent<Text>().text = LanguageJP.STORY_FINALCHECKPOINT_ENDINGSTR_TITLE_SPECIAL;
                finalMission.sprite = PrefabImage.Get("Game/Main/StoryPage/Prefab/Image/Area_about_status");
                // The message argument joins the character name, の and the rank string.
                messageTipText.text = string.Format(LanguageJP.STORY_FINALCHECKPOINT_MESSAGE, character.name + "の" + endStr);

                finalFavor.text = endCondition.special_favor_point.ToString();
                finalFan.text = NumberFormat.NumberThreeSprite(endCondition.special_fan_num);
            }
            else if (endStr == "Good")
            {
                specialMission.SetActive(true);
                goodMission.SetActive(false);
                messageTipText.text = string.Format(LanguageJP.STORY_FINALCHECKPOINT_MESSAGE, character.name + "の" + endStr);
                titleText.GetComponent<Text>().text = string.Format(LanguageJP.STORY_FINALCHECKPOINT_ENDINGSTR_TITLE, "Special");
                finalFavor.text = endCondition.special_favor_point.ToString();
                finalFan.text = NumberFormat.NumberThreeSprite(endCondition.special_fan_num);
            }
            else
            {
                messageTipText.text = string.Format(LanguageJP.STORY_FINALCHECKPOINT_MESSAGE, endStr);
                titleText.GetComponent<Text>().text = string.Format(LanguageJP.STORY_FINALCHECKPOINT_ENDINGSTR_TITLE, "Good");
                specialMission.SetActive(false);
                goodMission.SetActive(true);
                favorGoodValue.text = endCondition.good_favor_point.ToString();
            }
        }

        /// <summary>
        /// Ranks favor and fans against the first ending condition in master data: Special needs
        /// both at or above the special thresholds, Good needs only favor at or above the good
        /// threshold, else Bad. With special thresholds 90 and 1000 and good 60, (95, 800) gives
        /// Good because fans fall short. Returns empty when no condition exists.
        /// </summary>
        private string GetEndingMessage(int favorPoint, int fanNum)
        {
            var endCondition = MasterData.GetFirstEndingCondition();
            if (endCondition != null)
            {
                if (favorPoint >= endCondition.special_favor_point && fanNum >= endCondition.special_fan_num)
                {
                    return "Special";
                }
                else if (favorPoint >= endCondition.good_favor_point)
                {
                    return "Good";
                }
                else
                {
                    return "Bad";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Rounds favor up to the next heart band of 20, 40, 60, 80, 95 or 100; the result is used
        /// both as sprite suffix and, divided by 100, as scale. Values from 96 up give 100, and
        /// zero or negatives give 20.
        /// </summary>
        private float GetPointLevel(int point)
        {
            if (point <= 20)
            {
                return 20;
            }
            else if (point <= 40)
            {
                return 40;
            }
            else if (point <= 60)
            {
                return 60;
            }
            else if (point <= 80)
            {
                return 80;
            }
            else if (point <= 95)
            {
                return 95;
            }
            return 100;
        }

        /// <summary>
        /// Maps favor to a face suffix: up to 30 none, 31 to 60 gives _30, 61 to 90 gives _60,
        /// above 90 gives _90, so 61 yields _60.
        /// </summary>
        private string GetFaceImage(int point)
        {
            if (point <= 30)
            {
                return string.Empty;
            }
            else if (point <= 60)
            {
                return "_30";
            }
            else if (point <= 90)
            {
                return "_60";
            }
            return "_90";
        }

        /// <summary>
        /// Opens the favor-up dialog with the first owned item of type 13 whose count is above
        /// zero, returning at that first match. If none is owned, opens the shortage dialog for the
        /// master item of type 13, and does nothing when master data has none.
        /// </summary>
        private void FavorUpBtnOnClickHandler()
        {
            var bELPlayerItemList = BELLocalPlayerData.GetBELPlayerItemFromMItem();

            foreach (BELPlayerItem bELPlayerItem in bELPlayerItemList)
            {
                if (bELPlayerItem.item_type == 13 && bELPlayerItem.num > 0)
                {
                    //アイテムを持っている
                    GameObject favorPopup = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/FavorUpItemDlg", SceneConstant.UIContainer.transform);
                    FavorUpItemDlg favorPopupComponent = favorPopup.GetComponent<FavorUpItemDlg>();
                    favorPopupComponent.SetData(bELPlayerItem);
                    return;
                }
            }
            MItem mItem = MasterData.GetMItemByType(13);
            if (mItem != null)
            {
                GameObject popup = GameObjectFactory.Create("Game/Main/Menu/Prefab/ItemUseLackDlg", SceneConstant.UIContainer.transform);
                Game.Main.Menu.ItemUseLackDlg itemUseLackDlg = popup.GetComponent<Game.Main.Menu.ItemUseLackDlg>();
                itemUseLackDlg.SetData(mItem);
            }
        }

        /// <summary>
        /// Empties the list of guests already played live before requesting a fresh guest list.
        /// </summary>
        private void FanUpBtnOnClickHandler()
        {

            //ライブしたゲストを初期化
            PlayerSenceData.hadPKGuestList.Clear();
            LivePKDataInit();
        }

        /// <summary>
        /// Each call adds a new guest list logic component to this object; the callback is assigned
        /// before launch is set to true.
        /// </summary>
        private void LivePKDataInit()
        {
            BELGuestPlayerListLogic guestPlayerListLogic = this.gameObject.AddComponent<BELGuestPlayerListLogic>();
            guestPlayerListLogic.functionDel = new BELGeneralAPILogic.FunctionDel(GuestPlayerLogicCallBack);
            guestPlayerListLogic.launch = true;
        }

        /// <summary>
        /// Pushes the Live view only on success; on failure this screen stays as it is.
        /// </summary>
        private void GuestPlayerLogicCallBack(bool success, object obj)
        {
            if (success)
            {
                StackViewFactory.Create("Game/Main/Live/Prefab/Live", SceneConstant.sceneContainer.pageContainer, true);
            }
        }

        /// <summary>
        /// Only the Yes button carries a handler, which starts the ending; the No button's handler
        /// is null.
        /// </summary>
        private void EndingBtnOnClickHandler()
        {
            string strTitle = LanguageJP.CONFIRM;
            string strMessage = LanguageJP.END_CONFIRM_DLG;

            List<ConfirmButton> confirmButtons = new List<ConfirmButton>();
            confirmButtons.Add(
                new ConfirmButton(
                    ConfirmButtonType.YesBtn,
                    LanguageJP.OK_BTN,
                    OnClickHandler,
                    true, true
                )
            );
            confirmButtons.Add(
                new ConfirmButton(
                    ConfirmButtonType.NoBtn,
                    LanguageJP.NO_BTN,
                    null,
                    true, true
                )
            );
            PopupDlgController.Popup(strTitle, strMessage, confirmButtons, false);
        }
        /// <summary>
        /// Each click creates a new detail popup, which destroys itself when its close button is
        /// pressed.
        /// </summary>
        private void OpenDetailPopupClickHandler()
        {
            GameObjectFactory.Create("Game/Main/StoryPage/Prefab/FinalDetailPopup", SceneConstant.UIContainer.transform);
        }
        private void OnClickHandler()
        {
            // The ending logic component is attached to the shared SceneConstant.coroutine object
            // rather than to this page, with its callback set before launch.
            BELScenarioEndingStartLogic bELScenarioEndingStartLogic = SceneConstant.coroutine.AddComponent<BELScenarioEndingStartLogic>();
            bELScenarioEndingStartLogic.functionDel = BELScenarioEndingStartCompleteHandler;
            bELScenarioEndingStartLogic.launch = true;
        }

        /// <summary>
        /// On success plays the ending scenario named in ScenarioData, refreshes the header's
        /// ticket display from the player's free and paid ticket counts and the default count, then
        /// pushes GachaTempBg; on failure pushes TicketCheck instead.
        /// </summary>
        private void BELScenarioEndingStartCompleteHandler(bool succeed, object obj)
        {
            if (succeed)
            {
                ScenarioController.GetInstance().PlaySingle(ScenarioData.UtageFileType,
                    ScenarioData.UtageFilePath, ScenarioData.UtageFileName,
                    ScenarioEntrance.None, null, true);
                //Header処理
                SceneConstant.sceneContainer.header.SetTicketNum(
                    PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num,
                    PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM,
                    PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
                StackViewFactory.Create("Game/Main/Gacha/Prefab/GachaTempBg", SceneConstant.sceneContainer.pageContainer, true);
            }
            else
            {
                StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck", SceneConstant.sceneContainer.pageContainer, true);
            }
        }

        private void ShowTicketCheck()
        {
            StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck", SceneConstant.sceneContainer.pageContainer, true);
        }

        void OnDestory()
        {
            favorUpBtn.onClick.RemoveListener(FavorUpBtnOnClickHandler);
            endingBtn.onClick.RemoveListener(EndingBtnOnClickHandler);
            specialDetailBtn.onClick.RemoveListener(OpenDetailPopupClickHandler);
        }
    }
}
