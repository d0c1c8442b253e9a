/*
 * Starts the next part of the story, taking the main story path or the event path depending on
 * whether an event is active. If progress is already at checkpoint -1, the final checkpoint page
 * opens at once. Otherwise a start-request component is added to the shared coroutine object and
 * launched, and its callback handles the result. On success the callback reads the result type
 * stored in ScenarioData. It either plays a scenario or opens a checkpoint, ticket or my-page
 * view, then refreshes the header's ticket counts.
 */
using UnityEngine;
using Game.Common.Data;
using Game.Common.Scene;
using Game.Main.StoryPage;
using Game.Common.Factory;

namespace Game.Scenario
{
    public class ScenarioStarter
    {
        public void Start()
        {
            // The event flag decides which progress record and which set of pages apply from here
            // on.
            if (!Events.Jacket.EventInstance.GetInstance().isEvent)
            {
                // A null progress skips this check and falls through to the start request.
                if (PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress() != null &&
                    PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_check_point_id == -1)
                {
                    Goto("Game/Main/StoryPage/Prefab/FinalCheckPoint");
                }
                else
                {
                    NormalScenarioStartAPI();
                }
            }
            else
            {
                if (PlayerDataGetter.GetCurrentEventCharacterProgress() != null &&
                    PlayerDataGetter.GetCurrentEventCharacterProgress().m_check_point_id == -1)
                {
                    Goto("Game/Events/StoryPage/Prefab/EventFinalCheckPoint");
                }
                else
                {
                    EventScenarioStartAPI();
                }
            }
        }

        /// <summary>
        /// A nonzero ending id takes the ending path: 999999 opens the secret scenario page without
        /// any request, and any other value launches the ending start request. Zero or null
        /// progress launches the normal start request instead.
        /// </summary>
        void NormalScenarioStartAPI()
        {
            if (PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress() != null && 
                PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_ending_id != 0)
            {
                if (PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_ending_id == 999999)
                {
                    StackViewFactory.Create("Game/Main/StoryPage/Prefab/SecretScenario", SceneConstant.sceneContainer.pageContainer, true);
                }
                else
                {
                    BELScenarioEndingStartLogic bel = 
                        SceneConstant.coroutine.AddComponent<BELScenarioEndingStartLogic>();
                    bel.functionDel += BELScenarioEndingStartCompleteHandler;
                    bel.launch = true;    
                }
            }
            else
            {
                Common.Api.BusinessEntities.BELScenarioStartLogic bel =
                        SceneConstant.coroutine.AddComponent<Common.Api.BusinessEntities.BELScenarioStartLogic>();
                bel.functionDel += BELScenarioStartCompleteHandler;
                bel.launch = true;
            }
        }

        /// <summary>
        /// Nothing happens on failure. The ending id is read again from player data here: 999999
        /// opens the secret scenario page, and any other value plays the single scenario file named
        /// in ScenarioData.
        /// </summary>
        void BELScenarioEndingStartCompleteHandler(bool success, object obj)
        {
            if (success)
            {
                Common.Api.Model.BELResponse response = obj as Common.Api.Model.BELResponse;

                if (PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_ending_id == 999999)
                {
                    StackViewFactory.Create("Game/Main/StoryPage/Prefab/SecretScenario", SceneConstant.sceneContainer.pageContainer, true);
                }
                else
                {
                    ScenarioController.GetInstance().PlaySingle(ScenarioData.UtageFileType, ScenarioData.UtageFilePath, ScenarioData.UtageFileName, ScenarioEntrance.None, null, true);
                }
                // The arguments are, in order, the free ticket count, the system default ticket
                // count and the owned ticket count.
                SceneConstant.sceneContainer.header.SetTicketNum(
                    PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num, 
                    PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM, 
                    PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
            }
        }

        void ShowTicketCheck()
        {
            StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck", SceneConstant.sceneContainer.pageContainer, true);
        }

        /// <summary>
        /// On success the next step is chosen from ScenarioData before the header ticket counts are
        /// refreshed; on failure nothing changes.
        /// </summary>
        void BELScenarioStartCompleteHandler(bool success, object obj)
        {
            if (success)
            {
                CheckNextStep();
                SceneConstant.sceneContainer.header.SetTicketNum(
                    PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num,
                    PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM,
                    PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
            }
        }

        void EventScenarioStartAPI()
        {
            BELScenarioEventsStartLogic bel = 
                SceneConstant.coroutine.AddComponent<BELScenarioEventsStartLogic>();
            // Every event start from this class passes material id 0.
            bel.m_event_check_point_material_id = 0;
            bel.functionDel += BELScenarioEventStartCompleteHandler;
            bel.launch = true;
        }

        void BELScenarioEventStartCompleteHandler(bool success, object obj)
        {
            if (success)
            {
                CheckEventNextStep();
                SceneConstant.sceneContainer.header.SetTicketNum(
                    PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num,
                    PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM,
                    PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
            }
        }

        /// <summary>
        /// CONTINUE plays the single event scenario and NONE opens the event ticket check. RESULT
        /// goes to the event my page. CHECKPOINT opens the final page for event_status 9. For
        /// status 0 or 1, it opens the jacket page when point is 0 and the normal page otherwise;
        /// for example, status 1 with point 3 opens EventNormalCheckPoint. Any other status or
        /// result type opens nothing.
        /// </summary>
        void CheckEventNextStep()
        {
            switch (ScenarioData.CurrentScenarioType)
            {
                case ScenarioResultType.CONTINUE:
                    ScenarioController.GetInstance().PlaySingle(ScenarioData.UtageFileType, ScenarioData.UtageFilePath, ScenarioData.UtageFileName, ScenarioEntrance.None, null, true);
                    break;
                case ScenarioResultType.CHECKPOINT:
                    if (PlayerDataGetter.GetCurrentEventCharacterProgress().event_status == 9)
                    {
                        Goto("Game/Events/StoryPage/Prefab/EventFinalCheckPoint");
                    }
                    else if (PlayerDataGetter.GetCurrentEventCharacterProgress().event_status == 0 ||
                        PlayerDataGetter.GetCurrentEventCharacterProgress().event_status == 1)
                    {
                        if (ScenarioData.ScenarioEventsCheckPoint.point == 0)
                        {
                            Goto("Game/Events/StoryPage/Prefab/EventJacketCheckPoint");
                        }
                        else
                        {
                            Goto("Game/Events/StoryPage/Prefab/EventNormalCheckPoint");
                        }
                    }
                    break;
                case ScenarioResultType.NONE:
                    Goto("Game/Events/StoryPage/Prefab/EventTicketCheck");
                    break;
                case ScenarioResultType.RESULT:
                    Goto("Game/Events/MyPage/Prefab/EventMyPage");
                    break;
            }
        }

        /// <summary>
        /// CONTINUE and CHOICE both play the named file with the normal type. A CHECKPOINT with id
        /// -1 opens the final page. Otherwise fan_num 0 opens the jacket page and any other count
        /// opens the fan page; for example, fan_num 5 gives FanCheckPoint. Other result types open
        /// nothing.
        /// </summary>
        void CheckNextStep()
        {
            switch (ScenarioData.CurrentScenarioType)
            {
                case ScenarioResultType.CONTINUE:
                case ScenarioResultType.CHOICE:
                    ScenarioController.GetInstance().Play(ScenarioData.UtageFileName, ScenarioType.Normal);
                    break;
                case ScenarioResultType.CHECKPOINT:
                    if (ScenarioData.ScenarioCheckPoint.m_check_point_id != -1)
                    {
                        if (ScenarioData.ScenarioCheckPoint.fan_num == 0)
                        {
                            Goto("Game/Main/StoryPage/Prefab/JacketCheckPoint");
                        }
                        else
                        {
                            Goto("Game/Main/StoryPage/Prefab/FanCheckPoint");
                        }
                    }
                    else
                    {
                        Goto("Game/Main/StoryPage/Prefab/FinalCheckPoint");
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears TicketCheck.isReadScenario before each page push; the secret scenario page, which
        /// is opened directly, leaves the flag as it was.
        /// </summary>
        void Goto(string str)
        {
            TicketCheck.isReadScenario = false;
            StackViewFactory.Create(str, SceneConstant.sceneContainer.pageContainer, true);
        }
    }
}
