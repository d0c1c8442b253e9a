/*
 * A lazily created singleton opens the game's store page with Application.OpenURL; OpenAppStore
 * then restarts the game through SceneConstant.gameStartup, while OpenAppStoreNotRestart keeps the
 * session running.
 */
namespace Game.Common.Util
{
	using UnityEngine;
	using Game.Common.Scene;

	public class AppManager
	{
		private static AppManager appManager;

		public AppManager ()
		{
		}

		public static AppManager GetInstance ()
		{
			if (appManager == null) {
				appManager = new AppManager ();
			}
			return appManager;
		}

		public void OpenAppStore ()
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=jp.prilaria.virgo");
			SceneConstant.gameStartup.Restart();
		}
		
		public void OpenAppStoreNotRestart ()
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=jp.prilaria.virgo");
		}
	}
}
