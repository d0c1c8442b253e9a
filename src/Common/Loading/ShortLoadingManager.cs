/*
 * Creates the short loading prefab under the UI container and keeps one static reference to it for
 * Dispose to destroy. A second Create overwrites that reference.
 */
using Game.Common.Factory;
using Game.Common.Scene;
using System;
using UnityEngine;
namespace Game.Common.Loading
{
	public class ShortLoadingManager : MonoBehaviour
	{
		private static GameObject shortLoading;
		public static void Create()
		{
			ShortLoadingManager.shortLoading = GameObjectFactory.Create("Game/Common/Prefab/ShortLoading", SceneConstant.UIContainer.transform);
		}
		public static void Dispose()
		{
			UnityEngine.Object.Destroy(ShortLoadingManager.shortLoading);
		}
	}
}
