/*
 * Loads scenes by the build index taken from SceneEnum, either replacing the current scene behind
 * a loading UI or adding to it. The running AsyncOperation is shared with Update, which sends
 * progress as a whole percent to sendLoadingProgress while a load runs and clears the field once
 * it is done. Only one operation is tracked, so a second load started early replaces the reference
 * that Update reads.
 */
using UnityEngine;
using System.Collections;
using Game.Common.Delegate;
using Game.Main;
using Game.Common.Factory;

namespace Game.Common.Scene
{
	public class SceneController : MonoBehaviour
	{

		private AsyncOperation asyncOperation;

		public event DelegateConstant.IntDelegate sendLoadingProgress;

		public event DelegateConstant.VoidDelegate sendDestroyLoadingUI;

		public void Load (SceneEnum sceneConstant)
		{
			StartCoroutine (LoadScene (sceneConstant));
		}

		public void LoadAdditive (SceneEnum sceneConstant)
		{
			StartCoroutine (LoadSceneAdditive (sceneConstant));
		}

		/// <summary>
		/// The loading UI shows until the load finishes. Then it is destroyed, the page children
		/// are cleared and unused assets are freed.
		/// </summary>
		IEnumerator LoadScene (SceneEnum sceneConstant)
		{
			GameObject longLoadingUI = GameObjectFactory.Create ("Game/Loading/Prefab/LongLoadingUI", SceneConstant.UIContainer.transform);
			// The enum value cast to int is used directly as the build index.
			asyncOperation = Application.LoadLevelAsync ((int)sceneConstant);
			yield return asyncOperation;
			Destroy (longLoadingUI);
			Debuger.Log ("LoadScene: " + sceneConstant + " Complete!");
			// After the switch, the old page children and two named tutorial objects are removed,
			// then unused assets are freed.
			DestroyChildrenInPageContainer ();
			Resources.UnloadUnusedAssets ();
		}

		IEnumerator LoadSceneAdditive (SceneEnum sceneConstant)
		{
			asyncOperation = Application.LoadLevelAdditiveAsync ((int)sceneConstant);
			yield return asyncOperation;
			Debuger.Log ("LoadSceneAdditive: " + sceneConstant + " Complete!");
			// Invoked without a null check, so additive loads need a subscriber on this event.
			sendDestroyLoadingUI ();
		}

		IEnumerator LoadLoading ()
		{
			yield return Application.LoadLevelAdditiveAsync (4);
		}

		void DestroyChildrenInPageContainer ()
		{
			// Destroy is deferred to the end of the frame, so childCount does not shrink during
			// the loop and every child is visited.
			for (int i=0; i<SceneConstant.sceneContainer.pageContainer.transform.childCount; i++) {
				Destroy (SceneConstant.sceneContainer.pageContainer.transform.GetChild (i).gameObject);
			}
			if (SceneConstant.sceneContainer.transform.FindChild ("MyPageTutorial") != null) {
				Destroy (SceneConstant.sceneContainer.transform.FindChild ("MyPageTutorial").gameObject);
			}
			if (SceneConstant.sceneContainer.transform.FindChild ("TutorialMain") != null) {
				Destroy (SceneConstant.sceneContainer.transform.FindChild ("TutorialMain").gameObject);
			}
		}

		void Update ()
		{
			if (asyncOperation != null && !asyncOperation.isDone) {
				if (sendLoadingProgress != null) {
					// Example: progress 0.45 is sent as 45.
					sendLoadingProgress ((int)(asyncOperation.progress * 100));
				}
			} else {
				asyncOperation = null;
			}
		}
	}
}
