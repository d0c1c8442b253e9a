/*
 * Hides the shared header and creates an object under itself when it starts; a newly shown
 * GachaGet page looks for it by name and removes it.
 */
using UnityEngine;
using Game.Common.Factory;
using Game.Common.Scene;

namespace Game.Main.Gacha
{
    public class GachaTempBg : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            SceneConstant.sceneContainer.header.Hide();

            GameObjectFactory.Create(this.gameObject.transform);
        }

    }
}
