/*
 * Shows one two-character group as a row in the scenario switch list, and lets the player reset
 * that group's scenario or switch to it. SetData must run before either button is used. It stores
 * the group whose id both requests send, puts the lower character id on the left, loads the pair
 * image and fills the favor, fan and current scenario texts. Each button opens a confirmation
 * dialog whose callback adds a logic component to this object. On success, the RefreshGroupList
 * delegate is called if assigned, and the MyPage, Menu and ScenarioSwitch views are pushed. Start
 * wires both buttons and OnDestroy unwires them.
 */
using System.Collections.Generic;
using Game.Util;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Language;
using UnityEngine;
using UnityEngine.UI;
using Game.Common;
using Game.Common.Scene;
using Game.Common.View;
using Game.Common.Popup;
using Game.Common.Factory;
using System;
using Game.Scenario;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Menu {
        /// <summary>
        /// シナリオ切り替え項目
        /// </summary>
        public class ScenarioSwitchItem : MonoBehaviour
        {
            //セレクトイメージ
            public Image selectImage;
            
            //キャラグループイメージ
            public Image characterGroupImage;

            //現在のシナリオテキスト
            public Text currentScenarioText;

            //フィール値左側テキスト
            public Text feelValueLeftText;
            //フィール値左側
            public Text feelValueLeft;

            //いいね値左側テキスト
            public Text fanValueLeftText;
            //いいね値左側
            public Text fanValueLeft;

            //フィール値右側テキスト
            public Text feelValueRightText;
            //フィール値右側
            public Text feelValueRight;

            //いいね値右側テキスト
            public Text fanValueRightText;
            //いいね値右側
            public Text fanValueRight;
        
            //切り替えボタン
            public Button changeBtn;

            //リセットボタン
            public Button resetBtn;

            //全域変数

            //プレイヤーキャライグループ
            PlayerCharacterGroup playerCharacterGroup;

            //左側キャラクターエントリ
            private int leftCharacterIndex;

            //右側キャラクターエントリ
            private int rightCharacterIndex;

            //グループリスト更新メソッドデリゲート型定義
            public delegate void RefreshDelegate();
            //グループリスト更新メソッドデリゲート
            public RefreshDelegate RefreshGroupList;

        /// <summary>
        /// 開始
        /// </summary>
        void Start()
            {
                //固定テキスト設定
                SetStaticText();

                //リセットボタンのイベントを追加
                resetBtn.onClick.AddListener(ResetBtnClickHandle);
            
                //切り替えボタンのイベントを追加
                changeBtn.onClick.AddListener(ChangeBtnOnClickHandler);
            }
            /// <summary>
            /// データ設定
            /// </summary>
            /// <param name="characterGroup">キャラクターグループ</param>
            /// <param name="playerSaveTemp">プレイヤーセーブデータ</param>
            public void SetData(PlayerCharacterGroup characterGroup, PlayerSave playerSaveTemp)
            {
                // キャラクターグループデータ取得
                playerCharacterGroup = characterGroup;

                //キャラクター左右代入
                if (playerCharacterGroup.player_character_list[0].m_character_id < playerCharacterGroup.player_character_list[1].m_character_id)
                {
                    // The lower character id always goes on the left. With ids 2 and 8 in list
                    // order, index 0 is left and index 1 is right. The list must hold at least two
                    // entries, since indices 0 and 1 are read directly.
                    leftCharacterIndex = 0;
                    rightCharacterIndex = 1;
                }
                else
                {
                    // Reached when the first id is larger or when both ids are equal, so equal ids
                    // put index 1 on the left.
                    leftCharacterIndex = 1;
                    rightCharacterIndex = 0;
                }

                //グループ名称の取得と代入
                characterGroupImage.sprite = PrefabImage.Get(string.Format("Game/Main/Item/Prefab/Image/menu_item_UsingConfirmDlg_{0}",
                    GetSelectImageNamePart(playerCharacterGroup.player_character_list)));

                // Favor is shown as a percentage by appending a percent sign, so 45 becomes "45%",
                // while fan counts are shown as plain numbers. Both sides use the indices chosen
                // above, so the values line up with the left and right names.
                feelValueLeft.text = characterGroup.player_character_list[leftCharacterIndex].favor_point.ToString() + "%";
                fanValueLeft.text = characterGroup.player_character_list[leftCharacterIndex].fan_num.ToString();

                feelValueRight.text = characterGroup.player_character_list[rightCharacterIndex].favor_point.ToString() + "%";
                fanValueRight.text = characterGroup.player_character_list[rightCharacterIndex].fan_num.ToString();
            
                //キャラクター名称
                string leftName = GlobalData.MasterData.GetMcharacter(characterGroup.player_character_list[leftCharacterIndex].m_character_id).name;
                // Names come from master data by character id. They fill the first two arguments
                // of both scenario text formats below.
                string rightName = GlobalData.MasterData.GetMcharacter(characterGroup.player_character_list[rightCharacterIndex].m_character_id).name;

                // An ending record for this group takes priority over the save data. It is used
                // only when its group id matches the group passed in.
                PlayerEnding playerEnding = BELLocalPlayerData.GetCharacterGroupEnding(characterGroup.id);
                
                //データチェック
                if (playerEnding != null && characterGroup.id == playerEnding.player_character_group_id)
                {
                    //エンディングが見たかの画面
                    MEnding mEnding = GlobalData.MasterData.GetMEndingById(playerEnding.m_ending_id);
                    // If the ending id has no master entry, the current scenario text is left as
                    // it was.
                    if (mEnding != null)
                    {
                        // Formats the two names and the ending title into the ending variant of
                        // the current scenario text.
                        currentScenarioText.text = String.Format(LanguageJP.MENU_SCENARIOSWITHC_CURRENTSCENARIOTEXT_ENDING,
                            leftName, rightName, mEnding.title);
                    }
                }
                else
                {
                    //シーンが見たかの画面
                    if (playerSaveTemp != null)
                    {
                        // The chapter number is taken from the second and third characters of the
                        // chapter group id's text. For example, 1052 gives "05", which
                        // Convert.ToInt32 turns into 5. When no save is given, the text is not set
                        // at all.
                        if (playerSaveTemp.m_chapter_group_id.ToString().Length >= 3)
                        {
                            currentScenarioText.text = String.Format(LanguageJP.MENU_SCENARIOSWITHC_CURRENTSCENARIOTEXT,
                                leftName, rightName, Convert.ToInt32(playerSaveTemp.m_chapter_group_id.ToString().Substring(1, 2)));
                        }
                        else
                        {
                            // Chapter group ids with fewer than three digits, such as 7 or 42, are
                            // shown as chapter 1.
                            currentScenarioText.text = String.Format(LanguageJP.MENU_SCENARIOSWITHC_CURRENTSCENARIOTEXT,
                                leftName, rightName, 1);
                        }
                    }
                }
            }
        /// <summary>
        /// 固定テキスト設定
        /// </summary>
        void SetStaticText()
            {
                //フィール値左側テキスト
                feelValueLeftText.text = LanguageJP.MENU_SCENARIOSWITCH_ITEM_FEELVALUETEXT;

                //いいね値左側テキスト
                fanValueLeftText.text = LanguageJP.MENU_SCENARIOSWITCH_ITEM_FANVALUETEXT;

                //フィール値右側テキスト
                feelValueRightText.text = LanguageJP.MENU_SCENARIOSWITCH_ITEM_FEELVALUETEXT;

                //いいね値右側テキスト
                fanValueRightText.text = LanguageJP.MENU_SCENARIOSWITCH_ITEM_FANVALUETEXT;

                //リセットボタン
                if (resetBtn.IsActive())
                {
                    // Labels are set only on buttons that are active when Start runs; an inactive
                    // button keeps its prefab label. GetComponentInChildren takes the first Text
                    // component found under the button.
                    resetBtn.GetComponentInChildren<Text>().text = LanguageJP.MENU_SCENARIOSWITCH_ITEM_RESETBTNTEXT;
                }

                //切り替えボタン
                if (changeBtn.IsActive())
                {
                    changeBtn.GetComponentInChildren<Text>().text = LanguageJP.MENU_SCENARIOSWITCH_ITEM_CHANGEBTNTEXT;
                }
            }

            /// <summary>
            /// セレクト画像名称パート取得メソッド
            /// </summary>
            /// <param name="playerCharacterList">キャラクターリスト</param>
            /// <returns>選択画像名称を返却</returns>
            public string GetSelectImageNamePart(List<PlayerCharacter> playerCharacterList)
            {
                //セレクト画像名称
                string selectImageName = string.Empty;
    

                // Puts the smaller character id first, so the image name does not depend on list
                // order. Ids 2 and 1 in either order give "A" + "B" = "AB", which SetData appends
                // to the image path prefix.
                if (playerCharacterList[0].m_character_id > playerCharacterList[1].m_character_id)
                {
                    selectImageName = GetNameByNum(playerCharacterList[1].m_character_id) + GetNameByNum(playerCharacterList[0].m_character_id);
                }
                else
                {
                    selectImageName = GetNameByNum(playerCharacterList[0].m_character_id) + GetNameByNum(playerCharacterList[1].m_character_id);
                }

                return selectImageName;
            }
            /// <summary>
            /// 番号から名前を取得する
            /// </summary>
            /// <param name="num">キャラ</param>
            /// <returns>キャラ名を返却</returns>
            private string GetNameByNum(int num)
            {
                //アルファベットの名前
                string characterName = string.Empty;
    
                // Only ids 1, 2, 4 and 8 map to a letter. Any other id yields an empty part, so
                // the built image name leaves it out.
                switch (num)
                {
                        case 1:
                            characterName = "A";
                            break;

                        case 2:
                            characterName = "B";
                            break;

                        case 4:
                            characterName = "C";
                            break;

                        case 8:
                            characterName = "D";
                            break;

                }

                return characterName;
            }

            /// <summary>
            /// リセットボタンクリックイベント
            /// </summary>
            private void ResetBtnClickHandle()
            {
                // The confirmation dialog is instantiated under the shared UI container. This item
                // keeps no reference to it and only supplies the confirm callback.
                var dlgObj = GameObjectFactory.Create("Game/Main/Menu/Prefab/ResetScenarioConfirm", SceneConstant.UIContainer.transform);
                var dlgComponent = dlgObj.GetComponent<ResetScenarioConfirm>();
                //リセットボタンのイベント追加
                dlgComponent.ResetConfirmBtnClick = ResetConfirmClick;
            }
            
            /// <summary>
            /// リセット確定クリックイベント
            /// </summary>
            public void ResetConfirmClick()
            {
                //グループリセットLogic
                BELScenarioResetLogic groupResetLogic = gameObject.AddComponent<BELScenarioResetLogic>();
                // The group id comes from the group stored by SetData, so SetData must have run
                // first. Every confirmation adds another logic component to this game object.
                groupResetLogic.player_character_group_id = playerCharacterGroup.id;
                groupResetLogic.functionDel = ScenarioResetFinished;
                // launch is set only after the id and completion callback are assigned, so both
                // are already in place when launch becomes true.
                groupResetLogic.launch = true;
            }

            /// <summary>
            /// リセット確定クリック後の処理
            /// </summary>
            /// <param name="success">処理結果</param>
            /// <param name="obj">オブジェクト</param>
            public void ScenarioResetFinished(bool success, object obj)
            {
                // On failure nothing happens here, so the backlog, list and views stay as they
                // were.
                if (success)
                {
                    //セリフ履歴をリセット
                    ScenarioBacklog.ClearText();

                    //データ更新
                    if(RefreshGroupList != null)
                    {
                        // The delegate is optional; when nothing has been assigned, the list is
                        // simply not refreshed.
                        RefreshGroupList();
                    }

                    //画面遷移
                    ViewStackController.GetInstance().Push("Game/Main/MyPage/Prefab/MyPage");
                    // The views are pushed in a fixed order, MyPage then Menu then ScenarioSwitch,
                    // so the scenario switch view is pushed last.
                    ViewStackController.GetInstance().Push("Game/Main/Menu/Prefab/Menu");
                    ViewStackController.GetInstance().Push("Game/Main/Menu/Prefab/ScenarioSwitch");
                }
            }

            /// <summary>
            /// 切り替えボタンクリックイベント
            /// </summary>
            public void ChangeBtnOnClickHandler()
            {

                //切替確認ダイアログ
                var dlgObj = GameObjectFactory.Create("Game/Main/Menu/Prefab/ChangeScenarioConfirm", SceneConstant.UIContainer.transform);
                var dlgComponent = dlgObj.GetComponent<ChangeScenarioConfirm>();
                // The dialog receives whatever SetData wrote to the current scenario text, or the
                // prefab's text if SetData never set it.
                dlgComponent.SetData(currentScenarioText.text);
                //切り替えボタンのイベント追加
                dlgComponent.ChangeConfirmBtnClick = ChangeBtnConfirm;
            }

            /// <summary>
            /// 切り替え確定
            /// </summary>
            public void ChangeBtnConfirm()
            {
                //キャラグループ切替Logic
                BELCharacterGroupSwitchLogic groupSwitchLogic = gameObject.AddComponent<BELCharacterGroupSwitchLogic>();
                // Follows the same pattern as the reset request: the group id comes from SetData,
                // the completion callback is GroupSwitchFinished, launch is set last, and a new
                // component is added per confirmation.
                groupSwitchLogic.player_character_group_id = playerCharacterGroup.id;
                groupSwitchLogic.functionDel = GroupSwitchFinished;
                groupSwitchLogic.launch = true;
            }

            /// <summary>
            /// キャラグループ切替完了デリゲートの実装
            /// </summary>
            /// <param name="success">切り替え成功の判定</param>
            /// <param name="obj"> 処理結果情報</param>
            public void GroupSwitchFinished(bool success, object obj)
            {           
                // Unlike a reset, a successful switch does not clear the scenario backlog; the
                // refresh and the view pushes are the same.
                if (success)
                {
                    //データ更新
                    if (RefreshGroupList != null)
                    {
                        RefreshGroupList();
                    }

                    //画面遷移
                    ViewStackController.GetInstance().Push("Game/Main/MyPage/Prefab/MyPage");
                    ViewStackController.GetInstance().Push("Game/Main/Menu/Prefab/Menu");
                    ViewStackController.GetInstance().Push("Game/Main/Menu/Prefab/ScenarioSwitch");
                }

            }
            /// <summary>
            /// 更新
            /// </summary>
            void Update()
            {

            }
            /// <summary>
            /// 削除時
            /// </summary>
            void OnDestroy()
            {
                //リセットボタンのイベント削除
                resetBtn.onClick.RemoveListener(ResetBtnClickHandle);

                //切り替えボタンのイベント削除
                changeBtn.onClick.RemoveListener(ChangeBtnOnClickHandler);
            }
        }
}
