// Test helper for the story: a player brought on through the story routes before signing in, My
// Page's story button, the ticket page's use button, a scenario played to its SendMessage command
// and the mission-clear animation's end, as the engine would send them, and the choice cards.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Game.Common.Data;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.MyPage;
using Game.Main.StoryPage;
using Game.Scenario;
using Game.StartSplash;
using Game.Util;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utage;

namespace Tests
{
    public static class StoryRun
    {
        /// <summary>
        /// A player of characters 1 and 2 registered on another device (past the tutorial), set up
        /// through the server first, then signed in on this one up to My Page.
        /// </summary>
        public static GameRun NewPlayer(Action<GameServerStandIn, string> setup = null)
        {
            GameRun run = GameRun.Start();
            string device = GameRun.Register(run.Server).deviceId;
            setup?.Invoke(run.Server, device);
            AppSystemInfo.PlayerDeviceOveride(device);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => GameRun.Find<MyPage>() != null, "my page");
            return run;
        }

        /// <summary>A route posted as the device's client would, its reply.</summary>
        public static JsonNode Post(GameServerStandIn server, string device, string route, string body = "{}")
        {
            return GameRun.Post(server, route, body, device);
        }

        /// <summary>
        /// The first part read through the routes (its first choice taken, on the free and the trial
        /// tickets), then the second part's first chapter, up to its fan checkpoint.
        /// </summary>
        public static void ToFanCheckPoint(GameServerStandIn server, string device)
        {
            Post(server, device, "/api/scenario/start");
            Post(server, device, "/api/scenario/end", "{\"m_scenario_id\":801}");
            Post(server, device, "/api/scenario/choice", "{\"m_scenario_choice_detail_id\":801}");
            Post(server, device, "/api/scenario/end", "{\"m_scenario_id\":802}");
            for (int scenario = 841; scenario <= 845; scenario++)
            {
                Post(server, device, "/api/scenario/start");
                Post(server, device, "/api/scenario/end", "{\"m_scenario_id\":" + scenario + "}");
            }
            Post(server, device, "/api/scenario/start");
            Post(server, device, "/api/scenario/end", "{\"m_scenario_id\":804}");
        }

        /// <summary>On from the fan checkpoint (100 fans each given): the third chapter is next.</summary>
        public static void PastFanCheckPoint(GameServerStandIn server, string device)
        {
            ToFanCheckPoint(server, device);
            server.AddFans(100);
            Post(server, device, "/api/scenario/checkpoint", "{\"m_check_point_id\":801,\"m_check_point_key_material_id\":0}");
        }

        /// <summary>On through the third chapter and its jacket checkpoint (key material given and worn): the last is next.</summary>
        public static void PastJacketCheckPoint(GameServerStandIn server, string device)
        {
            PastFanCheckPoint(server, device);
            Post(server, device, "/api/scenario/start");
            Post(server, device, "/api/scenario/end", "{\"m_scenario_id\":805}");
            server.GiveItem(4, 0, 811, 1);
            server.Wear(811);
            Post(server, device, "/api/scenario/checkpoint", "{\"m_check_point_id\":802,\"m_check_point_key_material_id\":801}");
        }

        /// <summary>On through the last chapter (a free ticket given for it) to the final checkpoint.</summary>
        public static void ToFinalCheckPoint(GameServerStandIn server, string device)
        {
            PastJacketCheckPoint(server, device);
            server.SetFreeTickets(1);
            Post(server, device, "/api/scenario/start");
            Post(server, device, "/api/scenario/end", "{\"m_scenario_id\":806}");
        }

        public static void TapStory(GameRun run)
        {
            // the story button is enabled a second after My Page starts
            run.Until(() => GameRun.Find<MyPage>() != null, "my page");
            EngineHost.RunFrames(70);
            MyPage myPage = GameRun.Find<MyPage>();
            GameRun.Tap(myPage.scenarioButton);
            EngineHost.RunFrames(2);
        }

        /// <summary>The ticket page's use button, once it is enabled.</summary>
        public static Button UseButton(GameRun run)
        {
            run.Until(() => GameRun.Find<TicketCheck>() != null && GameRun.Find<TicketCheck>().container.childCount > 0, "the ticket page's panel");
            TicketCheck check = GameRun.Find<TicketCheck>();
            Transform use = check.container.Cast<Transform>().LastOrDefault(t => t.name == "TicketUseBtn");
            if (use == null)
            {
                return null;
            }
            Button button = use.GetComponent<Button>();
            run.Until(() => button.enabled, "the use button enabled");
            return button;
        }

        /// <summary>Waits until the scenario scene plays the label, then sends its SendMessage command.</summary>
        public static void PlayToEnd(GameRun run, string label)
        {
            run.Until(() => GameRun.Find<ScenarioEngineController>() != null && GameRun.Find<ScenarioEngineController>().advEngine.ScenarioLabel == label
                && GameRun.Find<ScenarioEngineController>().advEngine.IsEndScenario, "scenario " + label + " played");
            GameRun.Find<ScenarioEngineController>().gameObject.SendMessage("OnWait", new AdvCommandSendMessage());
            EngineHost.RunFrames(2);
        }

        /// <summary>
        /// Drags the choice card with that message down past the drop line and lets go (the
        /// placeholder container has no size, so the drag's move is set as the pointer would make it).
        /// </summary>
        public static void Choose(GameRun run, string message)
        {
            run.Until(() => GameRun.Find<ScenarioSelectionBtn>() != null, "the choice cards");
            EngineHost.RunFrames(2);
            ScenarioSelectionBtn card = UnityEngine.Object.FindObjectsOfType<ScenarioSelectionBtn>().First(b => b.scenarioChoice.message == message);
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            card.OnPointerDown(pointer);
            ((RectTransform)card.transform).anchoredPosition = new Vector2(0, -600);
            card.OnEndDrag(pointer);
            EngineHost.RunFrames(2);
        }

        /// <summary>The mission-clear animation's end event, as its animation sends it.</summary>
        public static void EndAnimation(GameRun run)
        {
            run.Until(() => GameRun.Find<MissionClearAnim>() != null, "the mission-clear animation");
            GameRun.Find<MissionClearAnim>().End();
            EngineHost.RunFrames(1);
        }

        /// <summary>The page or part once it is there and started.</summary>
        public static T Page<T>(GameRun run, string what) where T : UnityEngine.Object
        {
            run.Until(() => GameRun.Find<T>() != null, what);
            EngineHost.RunFrames(2);
            return GameRun.Find<T>();
        }

        /// <summary>On from the final checkpoint to the true end (a free ticket given for it): character 1's favor to 100 with favor items, 10000 fans each.</summary>
        public static void ToTrueEnd(GameServerStandIn server, string device)
        {
            ToFinalCheckPoint(server, device);
            server.AddFans(9900);
            server.GiveItem(13, 7, 0, 8);
            JsonNode group = Post(server, device, "/api/player/signin", "{\"device_id\":\"" + device + "\"}")["UPDATE_INFO"]["player_character_group_list"][0];
            int characterId = (int)group["player_character_list"].AsArray().First(c => (int)c["m_character_id"] == 1)["id"];
            Post(server, device, "/api/player/add_favor", "{\"player_character_id\":" + characterId + ",\"item_type\":13,\"num\":8}");
            server.SetFreeTickets(1);
            Post(server, device, "/api/scenario/ending_start");
            Post(server, device, "/api/scenario/ending_end", "{\"m_scenario_id\":811}");
        }
    }
}
