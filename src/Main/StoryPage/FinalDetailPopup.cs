/*
 * Lets the final checkpoint detail popup close itself: Start hooks the close button, a click
 * destroys the popup's own GameObject, and OnDestroy unhooks the listener.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.View;
using Game.Scenario;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ファイナルチェックポイント
/// </summary>
namespace Game.Main.StoryPage
{
    public class FinalDetailPopup : MonoBehaviour
    {
        public Button closeBtn;
        void Start()
        {
            closeBtn.onClick.AddListener(CloseBtnClickHandler);
        }
        private void CloseBtnClickHandler()
        {
            // Destroying the GameObject leads Unity to call OnDestroy below, which removes this
            // listener.
            Destroy(gameObject);
        }
        void OnDestroy()
        {
            closeBtn.onClick.RemoveListener(CloseBtnClickHandler);
        }
    }
}
