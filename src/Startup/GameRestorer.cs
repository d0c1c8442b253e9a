using System.Collections.Generic;
using Game.Common.Assetbundle;
using Game.Common.Delegate;
using Game.Common.GlobalData;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using UnityEngine;

namespace Game.Startup
{
    /// <summary>
    /// Puts the kept objects back as GameInitialization left them, before GameStartup.Restart
    /// loads the splash scene again: every object the old session added under the kept
    /// containers goes to the callback; the page history, the pooled bundles, the sound table
    /// and the session's names are cleared, so the new session loads them again.
    /// </summary>
    public static class GameRestorer
    {
        public static void Restore(DelegateConstant.GameObjectDelegate destroy)
        {
            List<GameObject> kept = new List<GameObject> { SceneConstant.sceneContainer.gameObject, SceneConstant.scenarioContainer.gameObject, SceneConstant.animeEffectContainer, SceneConstant.mask };
            foreach (GameObject child in Children(SceneConstant.UIContainer.transform))
            {
                if (!kept.Contains(child))
                {
                    destroy(child);
                }
            }
            foreach (Transform container in new Transform[] { SceneConstant.sceneContainer.pageContainer, SceneConstant.animeEffectContainer.transform, SceneConstant.tapEffectContainer.transform, SceneConstant.debuger.transform })
            {
                Children(container).ForEach(child => destroy(child));
            }
            ViewStackController.GetInstance().Clear();
            AssetBundlePool.DisposeAll();
            SoundDto.DestroyInstance();
            PlayerSenceData.ClearCache();
        }

        private static List<GameObject> Children(Transform parent)
        {
            List<GameObject> children = new List<GameObject>();
            for (int i = 0; i < parent.childCount; i++)
            {
                children.Add(parent.GetChild(i).gameObject);
            }
            return children;
        }
    }
}
