/*
 * Static in-memory caches of loaded assets, keyed first by the ResourceType name and then by an
 * asset key. AssetBundles, Textures, AudioClips and strings each have their own map. Add
 * dispatches on the runtime type of the value. Each Add* writes only into an inner map already
 * present for that resource type and otherwise does nothing. Get, Dispose and DisposeAll work on
 * the AssetBundle map alone; disposal unloads bundles together with the objects loaded from them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Common.ResoucesManage
{
	class AssetPool
	{
		static Dictionary<string, Dictionary<string, AssetBundle>> resourcesAssetBundleData = new Dictionary<string, Dictionary<string, AssetBundle>> ();
		static Dictionary<string, Dictionary<string, Texture>> resourcesTextureData = new Dictionary<string, Dictionary<string, Texture>> ();
		static Dictionary<string, Dictionary<string, AudioClip>> resourcesAudioClipData = new Dictionary<string, Dictionary<string, AudioClip>> ();
		static Dictionary<string, Dictionary<string, string>> resourcesStringData = new Dictionary<string, Dictionary<string, string>> ();

		/// <summary>
		/// Checks run in order: AssetBundle, Texture, AudioClip, string. A value of any other type,
		/// or null, is dropped without effect.
		/// </summary>
		public static void Add<T> (ResourceType resourceType, string key, T data)
		{
			if (data is AssetBundle) {
				AddAssetBundle (resourceType, key, data as AssetBundle);
			} else if (data is Texture) {
				AddTexture (resourceType, key, data as Texture);
			} else if (data is AudioClip) {
				AddAudioClip (resourceType, key, data as AudioClip);
			} else if (data is string) {
				AddString (resourceType, key, data as string);
			}
		}

		public static void AddAssetBundle (ResourceType resourceType, string key, AssetBundle assetBundle)
		{
			if (resourcesAssetBundleData.ContainsKey (resourceType.ToString ())) {
				Dictionary<string, AssetBundle> assetBundleData = resourcesAssetBundleData [resourceType.ToString ()];
				// A repeated key overwrites the earlier entry instead of throwing, as
				// Dictionary.Add would.
				if (assetBundleData.ContainsKey (key)) {
					assetBundleData [key] = assetBundle;
				} else {
					assetBundleData.Add (key, assetBundle);
				}
			}
		}

		public static void AddTexture (ResourceType resourceType, string key, Texture texture)
		{
			if (resourcesTextureData.ContainsKey (resourceType.ToString ())) {
				Dictionary<string, Texture> textureData = resourcesTextureData [resourceType.ToString ()];
				if (textureData.ContainsKey (key)) {
					textureData [key] = texture;
				} else {
					textureData.Add (key, texture);
				}
			}
		}

		public static void AddAudioClip (ResourceType resourceType, string key, AudioClip audioClip)
		{
			if (resourcesAudioClipData.ContainsKey (resourceType.ToString ())) {
				Dictionary<string, AudioClip> audioClipData = resourcesAudioClipData [resourceType.ToString ()];
				if (audioClipData.ContainsKey (key)) {
					audioClipData [key] = audioClip;
				} else {
					audioClipData.Add (key, audioClip);
				}
			}
		}

		public static void AddString (ResourceType resourceType, string key, string text)
		{
			if (resourcesStringData.ContainsKey (resourceType.ToString ())) {
				Dictionary<string, string> stringData = resourcesStringData [resourceType.ToString ()];
				if (stringData.ContainsKey (key)) {
					stringData [key] = text;
				} else {
					stringData.Add (key, text);
				}
			}
		}

		/// <summary>
		/// Returns null when either the resource type or the key is absent.
		/// </summary>
		public static AssetBundle Get (ResourceType resourceType, string key)
		{
			if (resourcesAssetBundleData.ContainsKey (resourceType.ToString ())) {
				Dictionary<string, AssetBundle> assetBundleData = resourcesAssetBundleData [resourceType.ToString ()];
				if (assetBundleData.ContainsKey (key)) {
					return assetBundleData [key];
				}
			}
			return null;
		}

		/// <summary>
		/// Unknown keys are ignored. When a bundle is found, the lookup below returns the same
		/// inner map, so Remove cannot hit null.
		/// </summary>
		public static void Dispose (ResourceType resourceType, string key)
		{
			AssetBundle assetBundle = Get (resourceType, key);
			if (assetBundle != null) {
				assetBundle.Unload (true);
				GetDictionary (resourceType).Remove (key);
			}
		}

		private static Dictionary<string, AssetBundle> GetDictionary (ResourceType resourceType)
		{
			if (resourcesAssetBundleData.ContainsKey (resourceType.ToString ())) {
				Dictionary<string, AssetBundle> assetBundleData = resourcesAssetBundleData [resourceType.ToString ()];
				return assetBundleData;
			}
			return null;
		}

		public static void DisposeAll ()
		{
			// Every bundle in every type is unloaded; the texture, audio and string maps are left
			// untouched.
			foreach (KeyValuePair<string, Dictionary<string, AssetBundle>> entry in resourcesAssetBundleData) {
				foreach (KeyValuePair<string, AssetBundle> bundle in entry.Value) {
					bundle.Value.Unload (true);
				}
			}
			// The clear happens after the loop because changing a dictionary while enumerating it
			// throws. It also drops the inner maps, so later AddAssetBundle calls find no map to
			// fill.
			resourcesAssetBundleData.Clear ();
		}
	}
}
