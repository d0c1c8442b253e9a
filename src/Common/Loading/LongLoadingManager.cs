/*
 * Creates the long loading prefab under the UI container and keeps one static reference to it. A
 * second Create overwrites that reference, so Dispose destroys only the newest object.
 */
using Game.Common.Factory;
using Game.Common.Scene;
using System;
using UnityEngine;
namespace Game.Common.Loading
{
	public class LongLoadingManager : MonoBehaviour
	{
		private static GameObject shortLoading;
		public static void Create()
		{
			LongLoadingManager.shortLoading = GameObjectFactory.Create("Game/Loading/Prefab/LongLoadingUI", SceneConstant.UIContainer.transform);
		}
		public static void Dispose()
		{
			UnityEngine.Object.Destroy(LongLoadingManager.shortLoading);
		}
	}
}
