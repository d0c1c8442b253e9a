/*
 * Flags news as updated by comparing a response's webpage_display_time with the stored
 * news_update_time preference. The result is written to the is_news_update preference as 1 or 0.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using UnityEngine;
namespace Game.Manager
{
	public class NewsManager
	{
		public static int last_web_view_update_time;
		public static int GetDisplayeTime(object obj)
		{
			// Sign-in responses are checked first; any other type, or null, yields 0.
			int result = 0;
			BELResponse bELResponse = obj as BELResponse;
			PlayerSignInResponse playerSignInResponse = obj as PlayerSignInResponse;
			if (playerSignInResponse != null)
			{
				result = playerSignInResponse.SYSTEM_INFO.webpage_display_time;
			}
			else if (bELResponse != null)
			{
				result = bELResponse.SYSTEM_INFO.webpage_display_time;
			}
			return result;
		}
		public static void UpdateDisplayeTime(object obj)
		{
			int displayeTime = NewsManager.GetDisplayeTime(obj);
			NewsManager.last_web_view_update_time = displayeTime;
			if (NewsManager.ShouldUpdate(obj))
			{
				PlayerPrefs.SetInt("is_news_update", 1);
			}
			else
			{
				PlayerPrefs.SetInt("is_news_update", 0);
			}
		}
		public static bool ShouldUpdate(object obj)
		{
			// GetInt returns 0 when the key is absent, so any positive display time counts as
			// newer. For example, a stored 100 and a response of 120 set is_news_update to 1.
			int @int = PlayerPrefs.GetInt("news_update_time");
			int displayeTime = NewsManager.GetDisplayeTime(obj);
			return displayeTime > @int;
		}
	}
}
