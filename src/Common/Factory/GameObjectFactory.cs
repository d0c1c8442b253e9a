/*
 * Thin static front for InstantiateController's singleton. Every method forwards either a prefab
 * path or an existing GameObject, along with placement values and an optional parent, and returns
 * whatever object comes back. Create overloads pass an anchored position, a size delta, a scale
 * and a trailing flag. Instantiate overloads pass only a local position and a local scale. No
 * state is kept here, so the methods can be called in any order.
 */
using UnityEngine;
using Game.Common.View;

namespace Game.Common.Factory
{
	public  class GameObjectFactory {
		public GameObjectFactory ()
		{
		}
	
		/// <summary>
		/// Creates the specified parent.
		/// </summary>
		/// <param name="parent">Parent.</param>
		public static GameObject Create (Transform parent = null)
		{
			// Loads the fixed background prefab at zero anchored position and zero size delta with
			// unit scale; unlike the path-based Create overloads, it passes false as the trailing
			// flag.
			GameObject viewObj = InstantiateController.GetInstance().InstantiateGameObject("Game/Common/Prefab/Bg",
				Vector2.zero, Vector2.zero, Vector3.one, parent, false);
			return viewObj;
		}
	
		public static GameObject CreateEventBg (Transform parent = null)
		{
			// Same shape as Create(parent) but loads the event background prefab, also with the
			// flag set to false.
			GameObject viewObj = InstantiateController.GetInstance().InstantiateGameObject("Game/Common/Prefab/EventBg",
				Vector2.zero, Vector2.zero, Vector3.one, parent, false);
			return viewObj;
		}
	
		/// <summary>
		/// Creates the specified path, anchoredPosition, sizeDelta, scale and parent.
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="anchoredPosition">Anchored position.</param>
		/// <param name="sizeDelta">Size delta.</param>
		/// <param name="scale">Scale.</param>
		/// <param name="parent">Parent.</param>
		public static GameObject Create (string path,Vector2 anchoredPosition, Vector2 sizeDelta,Vector3 scale,Transform parent = null)
		{
			// Passes every placement value through unchanged, with the flag set to true.
			GameObject viewObj = InstantiateController.GetInstance().InstantiateGameObject(path, anchoredPosition, sizeDelta, scale, parent, true);
			return viewObj;
		}
		/// <summary>
		/// Creates the specified path and parent.
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="parent">Parent.</param>
		public static GameObject Create (string path,Transform parent = null)
		{
			// Uses zero anchored position and size delta with unit scale, and the same true flag
			// as the full path overload.
			GameObject viewObj = InstantiateController.GetInstance().InstantiateGameObject(path,
				Vector2.zero, Vector2.zero, Vector3.one, parent, true);
			return viewObj;
		}
		
		public static GameObject Instantiate (string path,Transform parent = null)
		{
			// Goes through the four-argument InstantiateController overload: local position zero
			// and local scale one, with no size delta and no flag.
			GameObject viewObj = InstantiateController.GetInstance().InstantiateGameObject(path,
				Vector3.zero, Vector3.one, parent);
			return viewObj;
		}
		
		public static GameObject Create (GameObject g, Vector2 anchoredPosition, Vector2 sizeDelta, Vector3 scale, Transform parent = null)
		{
			// Clones an existing GameObject instead of loading one by path, with the same true
			// flag as the path-based Create.
			GameObject viewObj = InstantiateController.GetInstance().InstantiateGameObject(g, anchoredPosition, sizeDelta, scale, parent, true);
			return viewObj;
		}
		
		public static GameObject Instantiate (string path,Vector3 localPosition,Vector3 localScale,Transform parent = null)
		{
			GameObject viewObj = InstantiateController.GetInstance().InstantiateGameObject(path,
				localPosition, localScale, parent);
			return viewObj;
		}
		public static GameObject Instantiate (GameObject g,Transform parent = null)
		{
			GameObject viewObj = InstantiateController.GetInstance().InstantiateGameObject(g,
				Vector3.zero, Vector3.one, parent);
			return viewObj;
		}
	}
}
