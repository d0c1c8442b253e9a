/*
 * Builds the story ticket page. Start sets the chapter title and progress line from the current
 * group's ending or scenario progress, plays the next-story sound and calls CheckAndShowTicket.
 * That method fills container with one of three rows, depending on the free and item ticket
 * counts. When free tickets remain, the start button is created disabled and SetScenarioBtnEnable
 * enables it after a fixed wait; its click starts the scenario through ScenarioStarter. Refresh
 * clears container and rebuilds the row, and tutorial page checks along the way advance the
 * tutorial or adjust the header.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Game.Common.Factory;
using UnityEngine.UI;
using System;
using Game.Common.Sound;
using Game.Common.Api.BusinessEntities;
using Game.Common.Scene;
using Game.Common.Language;
using Game.Common.GlobalData;
using Game.Common.ConstDef;
using Game.Common.MasterEntities;
using static Game.Common.Delegate.DelegateConstant;
using Game.Common.Data;
using Game.Main.Gacha;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Assetbundle;
using Game.Util;
using Game.Scenario;
using Game.Tutorial;
using Game.Common.Api.Model;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.StoryPage
{
    public class TicketCheck : MonoBehaviour
    {
        /// <summary>
        /// Static, so it outlives this page; every Start resets it to false, and
        /// CompleteSoundHandler reads it to decide whether to play the my-page music.
        /// </summary>
        public static bool isReadScenario = false;
        #region propertys
        public Image titleStoryTicketNextStory;
        public Image ownNum;
        public Text chapterTitle;
        public Text process;
        public Text TicketNum;
        public Transform container;
        private Button ticketUseBtn;
        private PlayerCharacterGroup currentPlayerCharacterGroup;
        #endregion

        #region Delegate
        #endregion

        #region Function
        #endregion

        #region Event
        #endregion

        #region override function

        // Use this for initialization
        void Start()
        {
            isReadScenario = false;
            // For a tutorial user on page J001 of the JacketEdit step, MyPage replaces this page;
            // Destroy is deferred to the end of the frame, so the rest of Start still runs.
            if (TutorialController.getInstance().isTutorialUser 
                && TutorialController.getInstance().currentStep == TutorialStep.JacketEdit.ToString()
                && TutorialController.getInstance().currentPageNum == "J001")
            {
                StackViewFactory.Create(
                    "Game/Main/MyPage/Prefab/MyPage",
                    SceneConstant.sceneContainer.pageContainer,true);
                Destroy(gameObject);
            }
            //标题
            Player player = PlayerDataGetter.GetPlayer();
            CurrentPlayerCharacterGroupProgress progress = PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress();
            SoundControll.getInstance().CreateSound(
                "nextstory",
                AssetBundleName.sound.ToString(),
                null);
            // An ending recorded for the current group takes priority: the title is the ending's,
            // and progress shows chapter index out of chapter count, defaulting to 1 and 0 when
            // master data has no entry.
            PlayerEnding playerEnding = BELLocalPlayerData.GetCharacterGroupEnding(player.current_player_character_group_id);
            if (playerEnding != null)
            {
                MEnding ending = GlobalData.MasterData.GetMEndingById(playerEnding.m_ending_id);
                if (ending != null)
                {
                    chapterTitle.text = ending.title;
                    int count = GlobalData.MasterData.GetEndingChapterListByEndingId(playerEnding.m_ending_id) == null ?
                        0 : GlobalData.MasterData.GetEndingChapterListByEndingId(playerEnding.m_ending_id).Count;
                    int chapterIndex = progress == null || GlobalData.MasterData.GetEndingChapterByScenarioId(progress.m_scenario_id) == null ?
                        1 : GlobalData.MasterData.GetEndingChapterByScenarioId(progress.m_scenario_id).index;
                    process.text = string.Format(LanguageJP.TICKETCHECK_ENDING_PRECESS,
                        chapterIndex,
                        count);
                }
            }
            else if(progress == null || progress.m_chapter_id == 0)
            {
                // With no progress, or a chapter id of 0, the page shows chapter 1 and progress 1.
                chapterTitle.text = string.Format(LanguageJP.STORY_TICKET_CHECK_MAINTEXT, 
                    1);
                process.text = string.Format(LanguageJP.TICKETCHECK_PRECESS, 1);
            }
            else
            {
                // Digits 1 and 2 of the group id's decimal string give the number shown; for
                // example, 1050 yields "05", so chapter 5. Ids with fewer than three digits show
                // 1.
                if (progress.m_chapter_group_id.ToString().Length >= 3)
                {
                    chapterTitle.text = string.Format(LanguageJP.STORY_TICKET_CHECK_MAINTEXT,
                        Convert.ToInt32(progress.m_chapter_group_id.ToString().Substring(1, 2)));
                }
                else
                {
                    chapterTitle.text = string.Format(LanguageJP.STORY_TICKET_CHECK_MAINTEXT, 1);
                }

                //设置章节信息
                MChapter chapter = GlobalData.MasterData.GetMChapterById(progress.m_chapter_id);
                // When master data has no such chapter, process keeps its prefab text.
                if(chapter != null)
                {
                    process.text = string.Format(LanguageJP.TICKETCHECK_PRECESS, chapter.chapter_index);
                }
            }
            //チケット数计算
            CheckAndShowTicket();
            // The header's coin purchase button is hidden only during the tutorial Scenario step.
            if (TutorialController.getInstance().isTutorialUser &&
                TutorialController.getInstance().currentStep == TutorialStep.Scenario.ToString() )
            {
                SceneConstant.sceneContainer.header.SetCoinBuyBtn(false);
            }
            else
            {
                SceneConstant.sceneContainer.header.SetCoinBuyBtn(true);
            }
        }

        private void CompleteSoundHandler()
        {
            if (!isReadScenario)
            {
                SoundControll.getInstance().CreateSound("mypage",AssetBundleName.bgm.ToString(),null);
            }
        }

        /// <summary>
        /// Waits Constants.SCENARIO_STARTBTN_WAITTIME seconds before enabling the start button, so
        /// it cannot be tapped as soon as it appears; nothing happens when ticketUseBtn is null.
        /// </summary>
        IEnumerator SetScenarioBtnEnable()
        {
            yield return new WaitForSeconds(Constants.SCENARIO_STARTBTN_WAITTIME);
            if (ticketUseBtn != null)
            {
                ticketUseBtn.enabled = true;
            }
        }


        #region チケット关联
        /// <summary>
        /// チケット数计算以及ボ进行タン的表示设置
        /// </summary>
        public void CheckAndShowTicket()
        {
            PlayerLoginInfo playerLoginInfo = PlayerDataGetter.GetPlayer().player_login_info;
            // With no free tickets the count shows in red, and the row offers either using an
            // owned ticket item (ticket_num above zero) or buying one.
            if (playerLoginInfo.free_ticket_num == 0)
            {
                TicketNum.text = string.Format("<color='#ff0000'>{0}</color>", playerLoginInfo.free_ticket_num.ToString());
                if (playerLoginInfo.ticket_num > 0)
                {
                    // On tutorial page S002, before the tutorial has added a ticket, the tutorial
                    // advances one scenario step.
                    if (TutorialController.getInstance().isTutorialUser
                        && TutorialController.getInstance().currentPageNum == TutorialPage.S002.ToString()
                        && !TutorialController.getInstance().scenarioIsAddTicket)
                    {
                        TutorialController.getInstance().ShowTutorialMain().ScenarioStepNext();
                    }
                    GameObjectFactory.Instantiate(
                        "Game/Main/StoryPage/Prefab/TicketItemUse",
                        container);
                }
                else
                {
                    GameObjectFactory.Instantiate(
                        "Game/Main/StoryPage/Prefab/TicketItemBuy",
                        container);
                }
            }
            else
            {
                if (TutorialController.getInstance().isTutorialUser
                    && TutorialController.getInstance().currentPageNum == TutorialPage.S001.ToString())
                {
                    TutorialController.getInstance().ShowTutorialMain().ScenarioStepNext();
                }
                TicketNum.text = playerLoginInfo.free_ticket_num.ToString();
                // The start button goes into container disabled and stays so until
                // SetScenarioBtnEnable runs.
                GameObject go = GameObjectFactory.Instantiate(
                    "Game/Main/StoryPage/Prefab/TicketUseBtn",
                    container);
                ticketUseBtn = go.GetComponent<Button>();
                ticketUseBtn.onClick.AddListener(TicketUseBtnOnClickHandler);
                ticketUseBtn.enabled = false;
            }
            // Started in every branch, but it only acts when ticketUseBtn is set.
            StartCoroutine(SetScenarioBtnEnable());
        }
        #endregion

        #region UI Event
        private void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }
        private void TicketUseBtnOnClickHandler()
        {
            //シナリオ开始
            ScenarioStarter starter = new ScenarioStarter();
            starter.Start();
        }
        #endregion
        #region User define
        /// <summary>
        /// Destroy is deferred, so childCount stays constant during the loop and every old child is
        /// reached; CheckAndShowTicket creates the new row at once, and the old ones vanish at the
        /// end of the frame.
        /// </summary>
        public void Refresh()
        {
            for(int i = 0; i < this.container.childCount; ++i)
            {
                Destroy(this.container.GetChild(i).gameObject);
            }
            CheckAndShowTicket();
        }
        #endregion

        #region Destory
        /// <summary>
        /// Unhooks the click listener, but only if a start button was created.
        /// </summary>
        private void OnDestroy()
        {
            if (ticketUseBtn != null)
            {
                ticketUseBtn.onClick.RemoveListener(TicketUseBtnOnClickHandler);
            }
        }
        #endregion
        #endregion
    }
}
