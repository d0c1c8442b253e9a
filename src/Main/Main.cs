/*
 * Builds the main scene. Start waits for prefab preloading, clears sounds, creates the header and
 * registers it on the scene container, and then opens MyPage as the first stacked page. Update
 * hides the side menu on any left-button release once the header exists.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Module;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Util;
using UnityEngine;

namespace Game.Main
{
    public class Main : MonoBehaviour
    {
        public Main()
        {
        }

        IEnumerator Start()
        {
            PrefabPreloader prefabPreloader = gameObject.GetComponent<PrefabPreloader>();
            // Yielding on the preload coroutine makes every later creation step wait until
            // preloading has finished.
            yield return StartCoroutine(prefabPreloader.StartPreLoad());
            SoundPlayer.GetInstance().ClearSound();


            GameObject headerContainer = GameObjectFactory.Create("Game/Main/MyPage/Prefab/HeaderContainer",
                SceneConstant.sceneContainer.transform);
            SceneConstant.sceneContainer.headerContainer = headerContainer.transform;
            SceneConstant.sceneContainer.header =
                headerContainer.transform.FindChild("Header").GetComponent<Header>();

            GameObjectFactory.Create(SceneConstant.sceneContainer.pageContainer);
            StackViewFactory.Create("Game/Main/MyPage/Prefab/MyPage",
                SceneConstant.sceneContainer.pageContainer);
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetMouseButtonUp(0) && SceneConstant.sceneContainer.header != null)
            {
                SceneConstant.sceneContainer.header.sideMenu.AutoHide();
            }
        }
    }
}
