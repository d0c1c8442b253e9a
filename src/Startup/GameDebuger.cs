/*
 * Registers the debug root in SceneConstant and keeps it across scene loads. When
 * GameConstant.IS_DEBUGPLAYER is set, it also enables logging and creates FPS and exception
 * catcher prefabs under that root.
 */
using Game.Common.Scene;
using UnityEngine;
using Game.Common.Factory;

namespace Game.Startup
{
	public class GameDebuger : MonoBehaviour
	{
		[HideInInspector] public GameObject debuger;
		public GameDebuger ()
		{
		}

		public void SetDebugPlayer ()
		{
			SceneConstant.debuger = debuger;
			DontDestroyOnLoad (debuger);

			if (GameConstant.IS_DEBUGPLAYER) {
				Debuger.EnableLog = true;
				GameObject FPSDebuger = GameObjectFactory.Create ("Game/Common/Prefab/FPS", debuger.transform);
				DontDestroyOnLoad (FPSDebuger);
				GameObject ExceptionCatcher = GameObjectFactory.Create ("Game/Common/Prefab/ExceptionCatcher", debuger.transform);
				DontDestroyOnLoad (ExceptionCatcher);
			}

		}
	}

}
