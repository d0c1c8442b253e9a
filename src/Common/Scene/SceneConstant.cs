/*
 * Global static references to scene-wide objects, shared across classes. SceneController reads
 * UIContainer and sceneContainer, and TapEffectController reads mask and tapEffectContainer. Each
 * holds null until assigned.
 */
using UnityEngine;
using Game.Common.Scene;
using UnityEngine.EventSystems;
using Game.Startup;
using Game.Scenario;

namespace Game.Common.Scene
{
	public class SceneConstant
	{
		public static GameStartup gameStartup;
		public static GameObject coroutine;
		public static SceneController sceneController;
		public static Canvas canvas;
		public static EventSystem eventSystem;
		public static GameObject UIContainer;
		public static GameObject debuger;
		public static Game.Main.SceneContainer sceneContainer;
		public static Game.Scenario.ScenarioContainer scenarioContainer;
		public static GameObject animeEffectContainer;
		public static GameObject tapEffectContainer;
		public static GameDebuger gameDebuger;
		public static GameObject mask;
	}
}
