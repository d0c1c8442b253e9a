/*
 * Dialog for using a favor-up item on one of the two characters in the player's current character
 * group. Awake finds that group and works out which list entry is shown on the left and which on
 * the right, so SetData, which reads the group, must run after Awake. SetData fills in the item
 * and the favor values. The arrows then change ChoiceNum, kept between 1 and the owned count and
 * limited by a favor cap of 100, while SwitchButtonHandler changes which character is targeted.
 * Using the item sends BELPlayerAddFavor. On success, the popup's OK button refreshes the Item,
 * Status and FinalCheckPoint pages if they exist and then destroys the dialog.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.Util;
using Game.Main.Item;
using Game.Main.Status;
using Game.Util;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.StoryPage
{
    public class FavorUpItemDlg : MonoBehaviour
    {
        public Button useBtn;
        public GameObject notActive;
        public Button CancelBtn;
        public Button LeftArrow;
        public Button RightArrow;
        public UnityEngine.UI.Image itemImage;
        public UnityEngine.UI.Text itemName;
        public UnityEngine.UI.Text itemDesp;
        public UnityEngine.UI.Image leftChara;
        public UnityEngine.UI.Image rightChara;
        public UnityEngine.UI.Text leftFavorNum;
        public UnityEngine.UI.Text rightFavorNum;
        public UnityEngine.UI.Text ownValue;
        public UnityEngine.UI.Text useCount;
        public UnityEngine.UI.Text changeValueText;
        public UnityEngine.UI.Text confirmText;
        public UnityEngine.UI.Text OwnerLabel;
        public UnityEngine.UI.Text NowNumber;
        public UnityEngine.UI.Text OKBtnText;
        
        /// <summary>
        /// The count of items to use. ShowArrowBtn resets it to 0 when the selected character is at
        /// the favor cap, and to 1 otherwise.
        /// </summary>
        private int ChoiceNum = 1;                                  //どのくらい使う
        private PlayerCharacterGroup currentPlayerCharacterGroup;  //選択キャラ
        private MCharacter characterLeft;                    //左キャラDATA
        private MCharacter characterRight;                  //右キャラDATA
        private BELPlayerItem playerItem;                   //プレーやアイテムDATA
        private int leftPersonIndex;                                //左キャラindex
        private int rightPersonIndex;                               //右キャラindex
        /// <summary>
        /// Copied from playerItem.num in SetData. It is the upper limit for ChoiceNum.
        /// </summary>
        private int ownNum;                                        //所持数
        /// <summary>
        /// An index into player_character_list, always equal to leftPersonIndex or
        /// rightPersonIndex, not a screen side.
        /// </summary>
        private int currentPlayerIndex;                                //今選んでるキャラindex
        private MCharacter currentPlayer;                          //今選んでるキャラDATA

        private void Awake()
        {
            {
                // Checks every group against the player's current group id. If several match, the
                // last one wins.
                foreach (KeyValuePair<int, PlayerCharacterGroup> playerCharacterGroup in PlayerDataGetter.GetPlayerCharacterGroupDictionary())
                {
                    if (playerCharacterGroup.Value.id == PlayerDataGetter.GetPlayer().current_player_character_group_id)
                    {
                        currentPlayerCharacterGroup = playerCharacterGroup.Value;
                    }
                }
                // List order need not match screen side, so entry 0 is compared with
                // left_m_character_id to decide the left index. The code assumes the list has two
                // entries.
                if (currentPlayerCharacterGroup.left_m_character_id == currentPlayerCharacterGroup.player_character_list[0].m_character_id)
                {
                    this.leftPersonIndex = 0;
                    this.rightPersonIndex = 1;
                }
                else
                {
                    this.leftPersonIndex = 1;
                    this.rightPersonIndex = 0;
                }
                characterLeft = Common.GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[leftPersonIndex].m_character_id);
                characterRight = Common.GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[rightPersonIndex].m_character_id);
                // The left character is selected by default.
                currentPlayerIndex = leftPersonIndex;
                currentPlayer = characterLeft;
            }

        }

        /// <summary>
        /// Start is called just before any of the Update methods is called the first time.
        /// </summary>
        void Start()
        {
            LeftArrow.onClick.AddListener(LeftArrowOnClick);
            RightArrow.onClick.AddListener(RightArrowOnClick);
            useBtn.onClick.AddListener(UseBtnClickHandler);
            CancelBtn.onClick.AddListener(CancelBtnOnClick);
        }
        /// <summary>
        /// 反面プラーヤ情報初期化
        /// </summary>
        /// <param name="playerItem"></param>
        public void SetData(BELPlayerItem playerItem)
        {
            this.playerItem = playerItem;
            // Snapshot of the owned count, used as the ChoiceNum limit.
            this.ownNum = playerItem.num;

            this.itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + playerItem.item.image_resource_name);
            this.itemName.text = playerItem.item.name;
            this.itemDesp.text = playerItem.item.description;
            this.leftFavorNum.text = string.Format(LanguageJP.ITEM_USE_FAVORUP, currentPlayerCharacterGroup.player_character_list[leftPersonIndex].favor_point.ToString());
            this.rightFavorNum.text = string.Format(LanguageJP.ITEM_USE_FAVORUP, currentPlayerCharacterGroup.player_character_list[rightPersonIndex].favor_point.ToString());
            this.ownValue.text = playerItem.num.ToString();
            this.useCount.text = ChoiceNum.ToString();

            // Must come before SetChangeValue, because ShowArrowBtn sets ChoiceNum, which
            // SetChangeValue uses to show the arrows and the resulting value.
            ShowArrowBtn();
            SetChangeValue();
            confirmText.text = LanguageJP.ITEM_USE_CONFIRMTEXT;
            leftChara.sprite = PrefabImage.Get( "Game/Main/StoryPage/Prefab/Image/" + characterLeft.image_resource_name + "_0");
            rightChara.sprite = PrefabImage.Get( "Game/Main/StoryPage/Prefab/Image/" + characterRight.image_resource_name + "_0");
        }

        /// <summary>
        /// アイテム使用ボタンのイベント
        /// </summary>
        private void UseBtnClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound", null);
            // Disabled before the request is built, so a second tap cannot send another one.
            useBtn.enabled = false;

            BELPlayerAddFavor playerAddFavor = this.gameObject.AddComponent<BELPlayerAddFavor>();
            // Sends the id of the player character entry, not its m_character_id, together with
            // the item type and the chosen count.
            playerAddFavor.playerCharacterId = currentPlayerCharacterGroup.player_character_list[currentPlayerIndex].id;
            playerAddFavor.itemType = playerItem.item_type;
            playerAddFavor.num = ChoiceNum;
            playerAddFavor.functionDel = new BELGeneralAPILogic.FunctionDel(AddFavorFinish);
            playerAddFavor.launch = true;
        }

        /// <summary>
        /// アイテム使用完了
        /// </summary>
        /// <param name="succeed"></param>
        /// <param name="obj"></param>
        private void AddFavorFinish(bool succeed, object obj)
        {
            BELResponse response = obj as BELResponse;

            if (succeed)
            {
                Debug.Log("use succeed...    value = " + response.API_INFO.value);

                string title = LanguageJP.ITEM_USE_USERSUCCEED_COMMON_TITLE;
                string mainText = string.Format(LanguageJP.ITEM_USE_USERSUCCEED_COMMON_MAINTEXT, playerItem.item.name);

                List<ConfirmButton> btnList = new List<ConfirmButton>();
                btnList.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, ClosePopup, true, true));

                PopupDlgController.Popup(title, mainText, btnList, false);

                // Hides this dialog's own Image while the result popup is shown. The dialog object
                // itself is destroyed in ClosePopup.
                gameObject.GetComponent<Image>().enabled = false;
            }
            else
            {
                Debug.Log("use fail...");
            }
        }

        /// <summary>
        /// アイテム使用提示閉じる
        /// </summary>
        private void ClosePopup()
        {
            Debug.Log("close popup...");

            // The Item page is looked up by hierarchy path. If it exists, its grid is refreshed to
            // reflect the new item count.
            GameObject container = GameObject.Find("UIContainer/Item");
            if (container != null)
            {
                container.GetComponent<Item.Item>().RefreshGrid();
            }
            // When a Status page exists, the current group is fetched again and favor points are
            // redrawn. In that case the Item page is also destroyed, but only then.
            Transform statusTransform = SceneConstant.sceneContainer.pageContainer.FindChild("Status");
            if (statusTransform != null)
            {
                Status.Status status = statusTransform.GetComponent<Status.Status>();
                status.currentPlayerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.GetPlayerCharacterGroupDictionary());
                status.StartCoroutine(status.SetFavorPoint(true));

                if (container != null)
                {
                    Destroy(container);
                }
            }
            Transform finalCheckPointTransform = SceneConstant.sceneContainer.pageContainer.FindChild("FinalCheckPoint");
            if (finalCheckPointTransform != null)
            {
                FinalCheckPoint finalCheckPoint = finalCheckPointTransform.GetComponent<FinalCheckPoint>();
                // Started on the checkpoint page so SetData keeps running after this object is
                // destroyed on the next line.
                finalCheckPoint.StartCoroutine(finalCheckPoint.SetData());
            }

            // Runs after all the refresh calls that depend on page lookups.
            Destroy(this.gameObject);
        }
        /// <summary>
        /// キャラ切り替え
        /// </summary>
        /// <param name="btnName"></param>
        public void SwitchButtonHandler(string btnName)
        {
            // Other button names are ignored. Each case goes through ShowArrowBtn, so switching
            // character resets the chosen count.
            switch (btnName)
            {
                //左キャラ番号0、右キャラ番号1
                case "LeftChara":
                     currentPlayer = characterLeft;
                     currentPlayerIndex = leftPersonIndex;
                     ShowArrowBtn();
                     SetChangeValue();

                    break;
                case "RightChara":
                     currentPlayer = characterRight;
                     currentPlayerIndex = rightPersonIndex;
                     ShowArrowBtn();
                     SetChangeValue();
                    break;
            }

        }
        /// <summary>
        /// 閉じる
        /// </summary>
        private void CancelBtnOnClick()
        {
            SoundControll.getInstance().CreateSound("cancel", "sound", null);
            Destroy(this.gameObject);
        }
        /// <summary>
        /// 矢印表示とボタン制御
        /// </summary>
        private void ShowArrowBtn()
        {
            // A favor point of 100 or more counts as full: both arrows are hidden, the use button
            // is disabled, notActive is shown, and the count drops to 0.
            if (currentPlayerCharacterGroup.player_character_list[currentPlayerIndex].favor_point >= 100)
            {
                RightArrow.gameObject.SetActive(false);
                LeftArrow.gameObject.SetActive(false);
                useBtn.enabled = false;
                notActive.SetActive(true);
                ChoiceNum = 0;
            }
            else
            {
                RightArrow.gameObject.SetActive(true);
                LeftArrow.gameObject.SetActive(true);
                useBtn.enabled = true;
                notActive.SetActive(false);
                ChoiceNum = 1;
            }
            this.useCount.text = ChoiceNum.ToString();

        }
        /// <summary>
        /// 使用後のフアンポイント表示
        /// </summary>
        private void SetChangeValue()
        {
            // Hides the right arrow once the current count reaches the cap or the owned count. The
            // per-item gain is value times 100, rounded by Convert.ToInt32. For example, favor 70
            // with value 0.1 gives 10 per item, and a count of 3 reaches 100, so the arrow is
            // hidden.
            if (
                (currentPlayerCharacterGroup.player_character_list[currentPlayerIndex].favor_point + (System.Convert.ToInt32(playerItem.item.value * 100) * ChoiceNum)) >= 100 ||
                  ChoiceNum == ownNum
               )
            {
                RightArrow.gameObject.SetActive(false);
            }
            else
            {
                RightArrow.gameObject.SetActive(true);
            }
            // The left arrow is hidden at 0 or 1, matching the lower limit of 1 in
            // LeftArrowOnClick.
            if (ChoiceNum == 0 || ChoiceNum == 1)
            {
                LeftArrow.gameObject.SetActive(false);
            }
            else
            {
                LeftArrow.gameObject.SetActive(true);
            }

            // Shows the name, the current favor, and favor plus value times 100 times the count
            // without rounding. For example, 70 with value 0.1 and count 2 shows 70 and 90.
            this.changeValueText.text =
                string.Format(LanguageJP.ITEM_USE_VALUECHANGETEXT_FAVORPOINTUP,
                    currentPlayer.name,
                    currentPlayerCharacterGroup.player_character_list[currentPlayerIndex].favor_point.ToString(),
                    currentPlayerCharacterGroup.player_character_list[currentPlayerIndex].favor_point + playerItem.item.value * 100 * ChoiceNum);
        }

        /// <summary>
        /// 使用個数-
        /// </summary>
        private void LeftArrowOnClick()
        {
            // Never goes below 1.
            if (ChoiceNum > 1)
            {
                ChoiceNum--;
                this.useCount.text = ChoiceNum.ToString();
                SetChangeValue();
            }
        }
        /// <summary>
        /// 使用個数+
        /// </summary>
        private void RightArrowOnClick()
        {
            // Increments first and then rolls back if the total would go over 100, so landing
            // exactly on 100 is allowed. For example, favor 80 with 15 per item: count 2 gives
            // 110, so the count returns to 1.
            if (ChoiceNum < ownNum)
            {
                ChoiceNum++;
                 
                if (currentPlayerCharacterGroup.player_character_list[currentPlayerIndex].favor_point + (playerItem.item.value*100) * ChoiceNum > 100)
                {
                    ChoiceNum--;
                }
               
                this.useCount.text = ChoiceNum.ToString();
                SetChangeValue();
            }
        }
    }
}
