/*
 * Holds the scene, header and page transforms that other screens place their views under, and
 * hides or shows the whole container by toggling its active state.
 */
using UnityEngine;
using Game.Api.Model;
using Game.Common.Module;

namespace Game.Main
{
	/// <summary>
	/// シーン管理。シーンを一時的に隠して遷移することなどを実現する。
	/// </summary>
	public class SceneContainer : MonoBehaviour
	{
		public Transform sceneContainer;
		[HideInInspector]
		public Transform headerContainer;
		[HideInInspector]
		public Header header;
		public Transform pageContainer;

		/// <summary>
		/// 表示/非表示を指定します。
		/// </summary>
		public void ShowOrHide (bool isShow)
		{
			this.gameObject.SetActive (isShow);
		}
	}
}
