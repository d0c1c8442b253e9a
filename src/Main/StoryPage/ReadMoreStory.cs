/*
 * Wires two buttons that each spawn a prefab. The favor-up item dialog goes under the UI
 * container, and the secret scenario view goes under the scene container. Listeners added in Start
 * are removed in OnDestroy through the same method groups.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Assetbundle;
using Game.Api.Model.PlayerSignIn;
using Game.Common.GlobalData;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.View;
using Game.Util;
using Game.Common.Data;
using Game.Common.Sound;
using Game.Scenario;
using Game.Tutorial;

namespace Game.Main.StoryPage
{
    public class ReadMoreStory : MonoBehaviour
    {
        public Button favorUpBtn;
        public Button secretBtn;

        void Start()
        {
            secretBtn.onClick.AddListener(SecretBtnOnClickHandler);
            favorUpBtn.onClick.AddListener(FavorUpBtnOnClickHandler);
        }

        void FavorUpBtnOnClickHandler()
        {
            // A new dialog instance is created on every click.
            GameObjectFactory.Create("Game/Main/StoryPage/Prefab/FavorUpItemDlg", SceneConstant.UIContainer.transform);
        }

        void SecretBtnOnClickHandler()
        {
            GameObjectFactory.Create("Game/Main/StoryPage/Prefab/SecretScenario", SceneConstant.sceneContainer.transform);
        }

        void OnDestroy()
        {
            favorUpBtn.onClick.RemoveListener(FavorUpBtnOnClickHandler);
            secretBtn.onClick.RemoveListener(SecretBtnOnClickHandler);
        }
    }
}
