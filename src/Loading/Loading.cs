/*
 * On Start it creates the long loading UI under the UI container and destroys its own game object,
 * so it acts only once.
 */
using UnityEngine;
using Game.Common.Scene;
using Game.Common.Factory;

namespace Game.Loading
{
	public class Loading : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
            InitLoading();
		}

		void InitLoading()
		{
			GameObjectFactory.Create("Game/Loading/Prefab/LongLoadingUI", SceneConstant.UIContainer.transform);
			Destroy(gameObject);
		}

	}
}
