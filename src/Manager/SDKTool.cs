/*
 * Lazily builds one GameObject that survives scene loads and hosts the SDKTool component. On that
 * first build it also starts the payment, local notification, KPI and Fox managers, and
 * PaymentCommon and PaymentUtils later parent their own objects under it. Static helpers call an
 * Android Java class for free disk space and for opening URLs.
 */
using DG.Tweening;
using Game.Common;
using Game.Common.MasterEntities;
using Game.Common.Payment;
using Game.Common.Util;
using Game.Manager;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Manager
{
	public class SDKTool : MonoBehaviour
	{
		private static SDKTool _instance;

		private static GameObject _object;

		public GameObject objSDK
		{
			get
			{
				return SDKTool._object;
			}
		}

		/// <summary>
		/// Private constructor; the component is only created through AddComponent inside Instance.
		/// </summary>
		private SDKTool()
		{
		}

		public static SDKTool Instance()
		{
			// First call only. _instance is set before SystemMonitorInit and the manager calls, so
			// any of them that call Instance() again get this object instead of building a second
			// one.
			if (SDKTool._instance == null)
			{
				SDKTool._object = new GameObject();
				SDKTool._object.name = "SDKTool";
				SDKTool._object.SetActive(true);
				UnityEngine.Object.DontDestroyOnLoad(SDKTool._object);
				SDKTool._instance = SDKTool._object.AddComponent<SDKTool>();
				SDKTool._instance.SystemMonitorInit(SDKTool._instance);
				PaymentManager.GetInstance(SDKTool._instance.gameObject);
				LocalNotificationManager.Instance();

                KPICustomManager.GetInstance(SDKTool._instance.gameObject);
				FoxManager.Instance().transform.SetParent(SDKTool._object.transform);

			}
			return SDKTool._instance;
		}

		private void doUnloadUnusedAssets()
		{
			Resources.UnloadUnusedAssets();
		}

		private void SystemMonitorInit(SDKTool _instance)
		{
			// Calls GetSystemMonitorInfo by name, immediately and then every second; the string
			// must match that method's name.
			_instance.InvokeRepeating("GetSystemMonitorInfo", 0f, 1f);
		}

		public static float GetFreeDiskspace()
		{
			// Needs an Android player with the SDKManager Java class; its long readFreeSpace
			// result for the persistent data path is cast to float.
			AndroidJavaObject androidJavaObject = new AndroidJavaObject("com.sdk.sdkmanager.SDKManager", new object[0]);
			long num = androidJavaObject.Call<long>("readFreeSpace", new object[]
			{
				Application.persistentDataPath
			});
			return (float)num;
		}

		public static void OpenURL(string url)
		{
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject @static = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject androidJavaObject = new AndroidJavaObject("com.sdk.sdkmanager.SDKManager", new object[0]);
			androidJavaObject.Call("OpenURL", new object[]
			{
				url,
				@static
			});
		}

		public void GetSystemMonitorInfo()
		{
			string text = string.Empty;
		}

		public void ReceiveMemoryWarning(string str)
		{
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			if (!pauseStatus)
			{
			}
			
		}

	    public void DestroySelf()
	    {
            UnityEngine.Object.Destroy(this.gameObject);
	    }
	}
}
