// The engine's part of the start: the scene builders that stand in for the game's Unity scenes
// (build indexes 0 to 4), giving each scene's objects the references the scene would give them.
using Game.Common.Net;
using Game.Common.Scene;
using Game.Scenario;
using Game.Startup;
using UnityEngine;
using UnityEngine.EventSystems;
using Utage;

namespace Host
{
    public static class Scenes
    {
        /// <summary>
        /// Points the game at the server (the only way it reaches one here) and registers the
        /// scene builders.
        /// </summary>
        public static void Register(string serverBaseUrl)
        {
            ServiceConfig.COMMON_SERVER_IP_ADDRESS = serverBaseUrl;
            ServiceConfig.BUSINESS_SERVER_STRING = serverBaseUrl + "{0}";
            EngineHost.RegisterScene((int)SceneEnum.Startup, BuildStartup);
            EngineHost.RegisterScene((int)SceneEnum.StartSplash, () => new GameObject("StartSplash").AddComponent<Game.StartSplash.StartSplash>());
            EngineHost.RegisterScene((int)SceneEnum.Main, BuildMain);
            EngineHost.RegisterScene((int)SceneEnum.Scenario, BuildScenario);
            EngineHost.RegisterScene(4, () => new GameObject("Loading").AddComponent<Game.Loading.Loading>());
        }

        /// <summary>
        /// Scene 0: GameStartup and GameInitialization with the objects the scene wires to them.
        /// </summary>
        private static void BuildStartup()
        {
            GameObject startup = new GameObject("GameStartup");
            startup.SetActive(false);
            GameStartup gameStartup = startup.AddComponent<GameStartup>();
            GameInitialization initialization = startup.AddComponent<GameInitialization>();
            gameStartup.gameInitialization = initialization;
            initialization.gameStartup = gameStartup;
            initialization.camera = new GameObject("Main Camera").AddComponent<Camera>();
            initialization.canvas = new GameObject("Canvas").AddComponent<Canvas>();
            initialization.UIContainer = new GameObject("UIContainer");
            initialization.UIContainer.transform.SetParent(initialization.canvas.transform);
            initialization.tapEffectContainer = new GameObject("TapEffectContainer");
            initialization.tapEffectContainer.transform.SetParent(initialization.canvas.transform);
            initialization.eventSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
            initialization.coroutine = new GameObject("Coroutine");
            initialization.sceneController = new GameObject("SceneController").AddComponent<SceneController>();
            initialization.debuger = new GameObject("Debuger");
            initialization.gameDebuger = initialization.debuger.AddComponent<GameDebuger>();
            startup.SetActive(true);
        }

        /// <summary>
        /// Scene 2: Main with its PrefabPreloader (nothing to preload here).
        /// </summary>
        private static void BuildMain()
        {
            GameObject main = new GameObject("Main");
            main.SetActive(false);
            main.AddComponent<PrefabPreloader>().gameObjectArray = new GameObject[0];
            main.AddComponent<Game.Main.Main>();
            main.SetActive(true);
        }

        /// <summary>
        /// Scene 3 (additive): the "Scenario" object with its visual-novel engine.
        /// </summary>
        private static void BuildScenario()
        {
            GameObject scenario = new GameObject("Scenario");
            scenario.SetActive(false);
            ScenarioEngineController controller = scenario.AddComponent<ScenarioEngineController>();
            controller.canvasGroup = scenario.AddComponent<CanvasGroup>();
            controller.advEngine = scenario.AddComponent<AdvEngine>();
            controller.advEngineStarter = scenario.AddComponent<AdvEngineStarter>();
            scenario.SetActive(true);
        }
    }
}
