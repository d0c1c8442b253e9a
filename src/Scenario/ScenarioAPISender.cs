/*
 * Sends scenario-related server requests from a lazily created singleton. Each send adds a logic
 * component to the shared SceneConstant.coroutine object, wires a completion handler and sets
 * launch. Each handler stores the reply in belResponse. On success, it moves the flow forward
 * through ScenarioController, page prefabs or tutorial state. On failure, it does nothing further.
 */
using UnityEngine;
using Game.Common.Api.Model;
using Game.Scenario;
using Game.Common.Api.BusinessEntities;
using Game.Common.Delegate;
using Game.Common.Scene;
using Game.Common.Factory;
using Game.Common.Popup;
using Game.Common.Language;
using Game.Common.Data;
using Game.Api.Model.PlayerSignIn;
using Game.Tutorial;

namespace Game.Scenario
{
    public class ScenarioAPISender
    {
        private static ScenarioAPISender SCENARIOAPISENDER;
        /// <summary>
        /// Holds the last reply from any handler. The as cast leaves it null when the result object
        /// is of another type.
        /// </summary>
        public BELResponse belResponse;
        //scenario
        public PlayerCharacterGroup beforePlayerCharacterGroup;
        public static ScenarioAPISender GetInstance()
        {
            if (SCENARIOAPISENDER == null)
            {
                SCENARIOAPISENDER = new ScenarioAPISender();
            }
            return SCENARIOAPISENDER;
        }
        public void SendScenarioEndAPI()
        {
            // A snapshot of the current character group, taken before the end request goes out.
            beforePlayerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.GetPlayerCharacterGroupDictionary());
            // Setting launch is the last step, after the completion handler is wired.
            BELScenarioEndLogic belScenarioEndLogic = SceneConstant.coroutine.AddComponent<BELScenarioEndLogic>();
            belScenarioEndLogic.functionDel = BELScenarioEndCompleteHandler;
            belScenarioEndLogic.launch = true;
        }
        void BELScenarioEndCompleteHandler(bool success, object obj)
        {
            belResponse = obj as BELResponse;
            if (success)
            {
                ScenarioController.GetInstance().isShowChapterBonus = false;
                if (belResponse.API_INFO.is_last_chapter) // 現在ストーリー最後の話かどうかをbool型で表したもの
                {
                    GameObjectFactory.Create("Game/Main/StoryPage/Prefab/ScenarioContinuePage", SceneConstant.UIContainer.transform);
                    // Only a tutorial user still on the Scenario step is moved on: to the
                    // jacket-edit step with page J001 and my-page step M001.
                    if (TutorialController.getInstance().isTutorialUser && TutorialController.getInstance().currentStep == TutorialStep.Scenario.ToString())
                    {
                        TutorialController.getInstance().currentStep = TutorialStep.JacketEdit.ToString();
                        TutorialController.getInstance().currentPageNum = TutorialPage.J001.ToString();
                        TutorialController.currentPageStr = TutorialPage.J001.ToString();
                        TutorialController.getInstance().currentMypageStep = TutorialPageMypage.M001.ToString();
                    }
                }
                else
                {
                    ScenarioController.GetInstance().CheckNextStep();
                }
                // Header ticket counts are refreshed from the player record after every successful
                // end, whether or not it was the last chapter.
                SceneConstant.sceneContainer.header.SetTicketNum(PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num, PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM, PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
            }
        }
        public void SendScenarioChoiceAPI(ScenarioChoice scenarioChoice)
        {
            BELScenarioChoiceLogic belScenarioChoiceLogic = SceneConstant.coroutine.AddComponent<BELScenarioChoiceLogic>();
            belScenarioChoiceLogic.functionDel = BELScenarioChoiceCompleteHandler;
            // Only the choice's detail id is sent to the server.
            belScenarioChoiceLogic.mScenarioChoiceDetailID = scenarioChoice.m_scenario_choice_detail_id;
            belScenarioChoiceLogic.launch = true;
        }
        void BELScenarioChoiceCompleteHandler(bool success, object obj)
        {
            belResponse = obj as BELResponse;
            if (success)
            {
                // Play resumes only after the server accepts the choice. On failure, nothing
                // continues from here.
                ScenarioController.GetInstance().ContinuePlay(null);
            }
        }

        public void SendScenarioEndingEndAPI()
        {
            BELScenarioEndingEndLogic belScenarioChoiceLogic = SceneConstant.coroutine.AddComponent<BELScenarioEndingEndLogic>();
            belScenarioChoiceLogic.functionDel = BELScenarioEndingEndCompleteHandler;
            belScenarioChoiceLogic.launch = true;
        }
        void BELScenarioEndingEndCompleteHandler(bool success, object obj)
        {
            belResponse = obj as BELResponse;
            if (success)
            {
                CurrentPlayerCharacterGroupProgress currentPlayerCharacterGroupProgress = PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress();
                // An m_ending_id of 999999 opens the end page over the UI container. Any other
                // value pushes the ticket check page onto the page stack.
                if (currentPlayerCharacterGroupProgress.m_ending_id == 999999)
                {
                    GameObjectFactory.Create("Game/Main/StoryPage/Prefab/ScenarioEndPage", SceneConstant.UIContainer.transform);
                }
                else
                {
                    StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck", SceneConstant.sceneContainer.pageContainer, true);
                }
            }
        }
        void CloseEndPage()
        {
            // Returns to the my page through the scenario controller.
            ScenarioController.GetInstance().GotoMyPage();
        }
        public void SendScenarioEventsEndAPI()
        {
            BELScenarioEventsEndLogic belScenarioEventsEndLogic = SceneConstant.coroutine.AddComponent<BELScenarioEventsEndLogic>();
            belScenarioEventsEndLogic.functionDel = BELScenarioEventsEndCompleteHandler;
            belScenarioEventsEndLogic.launch = true;
        }
        void BELScenarioEventsEndCompleteHandler(bool success, object obj)
        {
            belResponse = obj as BELResponse;
            if (success)
            {
                // Event scenarios advance with CheckEventNextStep instead of CheckNextStep. Ticket
                // counts are then refreshed the same way as at a chapter end.
                ScenarioController.GetInstance().CheckEventNextStep();
                SceneConstant.sceneContainer.header.SetTicketNum(PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num, PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM, PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
            }
        }
    }
}
