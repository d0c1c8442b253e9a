/*
 * Shows the ticket page that leads into the next event story. Start reads the player's current
 * event character progress and titles the page from the matching chapter, or from the matching
 * ending when the status is 1. It then writes the position, such as chapter 2 of 5. Next it places
 * a use-ticket button that stays disabled for a set wait time. Pressing that button starts the
 * scenario, disables the button again and marks isReadScenario.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common.GlobalData;
using Game.Scenario;
using UnityEngine.UI;
using Game.Common.Sound;
using Game.Common.ConstDef;
using Game.Common.View;
using Game.Common.Assetbundle;
using Game.Common.Api.BusinessEntities;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Events.Jacket;

namespace Game.Events.StoryPage
{
    public class EventTicketCheck : MonoBehaviour
    {
		public Image titleStoryTicketNextStory;
        public Image ownNum;

        // UI Components
        public Text chapterTitle;
        public Text process;
        public Text TicketNum;
        public Transform container;
        // Play Button
        private Button ticketUseBtn;

        private EventCharacter eventCharacter;

        /// <summary>
        /// Reset to false in Start and set to true when the ticket is used.
        /// </summary>
        private bool isReadScenario;

        // Use this for initialization
        void Start()
        {
            isReadScenario = false;
            SoundControll.getInstance().CreateSound("nextstory", AssetBundleName.sound.ToString(), null);
            CurrentEventCharacterProgress progress = PlayerDataGetter.GetCurrentEventCharacterProgress();
            // No progress record is treated like status 0 and starts from chapter 1; any status
            // other than 0 or 1 leaves the title and progress texts as the prefab set them.
            if (progress == null || progress.event_status == 0)
            {
                int chapterId = progress == null ? 1 : progress.m_event_chapter_index;
                MEventChapter currentChapter = MasterData.GetEventChapter(
                    EventInstance.GetInstance().GetCurrentEventCharacter().m_event_character_id,
                    EventInstance.GetInstance().currentEventId, chapterId);
                List<MEventChapter> eventChapters = MasterData.GetEventChapters(
                    EventInstance.GetInstance().GetCurrentEventCharacter().m_event_character_id,
                    EventInstance.GetInstance().currentEventId);

                chapterTitle.text = currentChapter.title;
                // Formats the current index together with the chapter count for this character and
                // event, e.g. index 2 among 5 chapters.
                process.text = string.Format(LanguageJP.TICKETCHAECK_EVENT_PRECESS, chapterId, eventChapters.Count);
            }
            else if (progress.event_status == 1)
            {
                int chapterId = progress == null ? 1 : progress.m_event_chapter_index;
                // The ending type selects which set of endings is counted, so the total here is
                // the ending count for that type rather than the chapter count.
                int endingType = progress == null ? 1 : progress.event_ending_type;
                MEventEnding currentEnding = MasterData.GetEventEnding(
                    EventInstance.GetInstance().currentEventId,
                    EventInstance.GetInstance().GetCurrentEventCharacter().m_event_character_id, endingType, chapterId);
                List<MEventEnding> eventEDs = MasterData.GetEventEndings(
                    EventInstance.GetInstance().currentEventId,
                    EventInstance.GetInstance().GetCurrentEventCharacter().m_event_character_id, endingType);

                chapterTitle.text = currentEnding.title;
                process.text = string.Format(LanguageJP.TICKETCHAECK_EVENT_PRECESS, chapterId, eventEDs.Count);
            }
            CheckAndShowTicket();
        }

        private System.Collections.IEnumerator SetScenarioBtnEnable()
        {
            // Until this wait passes, the button component stays disabled and ignores clicks.
            yield return new WaitForSeconds(Constants.SCENARIO_STARTBTN_WAITTIME);
            // The button may be destroyed during the wait; Unity's null comparison is true for
            // destroyed objects, so this check covers that case.
            if (ticketUseBtn != null)
            {
                ticketUseBtn.enabled = true;
            }
        }

        private void CompleteSoundHandler()
        {
            if (!isReadScenario)
            {
                SoundControll.getInstance().CreateSound("mypage", AssetBundleName.bgm.ToString());
            }
        }

        #region >>>>>>>>>>>>>>>> チケットがあれば読むボタンを作成

        private void CheckAndShowTicket()
        {
            ticketUseBtn = GameObjectFactory.Instantiate(
                "Game/Events/StoryPage/Prefab/EventTicketUseBtn", container).GetComponent<Button>();
            // Disabled before the coroutine starts, so no click lands before the wait ends.
            ticketUseBtn.enabled = false;
            ticketUseBtn.onClick.AddListener(TicketUseBtnOnClickHandler);
            StartCoroutine(SetScenarioBtnEnable());

        }
        #endregion

        void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }

        #region >>>>>>>>>>>>>>>>> ボタンクリックトリガー

        private void TicketUseBtnOnClickHandler()
        {
            isReadScenario = true;
            ScenarioStarter starter = new ScenarioStarter();
            starter.Start();
            // Disabling after starting stops a second click from starting the scenario again.
            ticketUseBtn.enabled = false;
        }
        #endregion

        void OnDestroy()
        {
            // ticketUseBtn is set only in CheckAndShowTicket, so the check covers a page destroyed
            // before Start or one whose button is already gone.
            if (ticketUseBtn != null)
            {
                ticketUseBtn.onClick.RemoveListener(TicketUseBtnOnClickHandler);
            }
        }
    }
}
