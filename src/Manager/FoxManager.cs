/*
 * Provides one lazily created manager. The first Instance call builds a named GameObject, adds
 * this component and runs Init, which attaches the plugin, sets its conversion data, starts a
 * session and registers for remote notifications.
 */
using UnityEngine;
namespace Game.Manager
{
	public class FoxManager : MonoBehaviour
	{
		private static FoxManager _instance;
		public static FoxManager Instance()
		{
			if (FoxManager._instance == null)
			{
				GameObject gameObject = new GameObject();
				gameObject.name = "FoxManager";
				gameObject.SetActive(true);
				FoxManager._instance = gameObject.AddComponent<FoxManager>();
				FoxManager._instance.Init();
			}
			return FoxManager._instance;
		}
		public void Init()
		{
			FoxPlugin foxPlugin = base.gameObject.AddComponent<FoxPlugin>();
			foxPlugin.conversionData = new ConversionData("jp.prilaria.virgo://");
			FoxPlugin.sendStartSession();
			FoxPlugin.registerForRemoteNotifications("YOUR_PUSH_SENDER_ID");
		}
	}
}
