/*
 * Holds two shared scene objects as static fields.
 */
using UnityEngine;

namespace Game.Main {
	public class MainConstant {
		public static GameObject SceneContainer;
		public static GameObject ScenarioContainer;
	}
}
