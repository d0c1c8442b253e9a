/*
 * Loads a typed asset from either Resources or a cached AssetBundle, chosen by the static
 * isLoadLocalResource flag.
 */
using UnityEngine;

namespace Game.Common.ResoucesManage
{
	public class ResoucesManage
	{
		public static bool isLoadLocalResource = false;

		public static T Load<T> (ResourceType resourceType, string assetBundleKey, string key) where T : UnityEngine.Object
		{
			if (isLoadLocalResource) {
				// In local mode assetBundleKey is the Resources path and key is ignored.
				return Resources.Load<T> (assetBundleKey);
			} else {
				AssetBundle assetBundle = AssetPool.Get (resourceType, assetBundleKey);
				// Returns null when the bundle is not cached or does not contain the key.
				if (assetBundle != null && assetBundle.Contains (key)) {
					return assetBundle.LoadAsset<T> (key);
				} else {
					return null;
				}
			}
		}
	}
}
