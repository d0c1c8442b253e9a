// Test helper for the story: My Page's story button, the ticket page's use button, a scenario
// played to its SendMessage command as the engine would send it, and the choice buttons.
using System.Linq;
using Game.Common.Data;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.MyPage;
using Game.Main.StoryPage;
using Game.Scenario;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Common.Popup;
using UnityEngine.UI;
using Utage;

namespace Tests
{
    public static class StoryRun
    {
        /// <summary>A player (characters 1 and 2, past the tutorial) signed in on My Page, its story button enabled.</summary>
        public static GameRun NewPlayer()
        {
            GameRun run = GameRun.Start();
            run.StartRegistered();
            run.Until(() => GameRun.Find<MyPage>() != null, "my page");
            return run;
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
            run.Until(() => GameRun.Find<TicketCheck>() != null && GameRun.Find<TicketCheck>().container.GetComponentInChildren<Button>() != null, "the ticket page's panel");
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
            ScenarioSelectionBtn card = Object.FindObjectsOfType<ScenarioSelectionBtn>().First(b => b.scenarioChoice.message == message);
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            card.OnPointerDown(pointer);
            ((RectTransform)card.transform).anchoredPosition = new Vector2(0, -600);
            card.OnEndDrag(pointer);
            EngineHost.RunFrames(2);
        }
    }
}
