/*
 * Wraps a Utage AdvEngine for the scenario screens. It toggles skip and auto-page in the engine
 * config, quick-saves at end of frame with a capture texture, and switches the UI between backlog
 * and default view. It also starts the game at ScenarioController's current label and writes the
 * player's name into engine parameters. Listeners are told of results through the public delegate
 * fields.
 */
using UnityEngine;
using Utage;
using System.Collections;
using Game.DownloadPlugin.Download.Manager;

using Game.Common;
using Game.Common.Api.Model;
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Scene;
using Game.Common.Popup;
using Game.Common.Loading;
using Game.Common.Factory;
using Game.Common.Api.BusinessEntities;
using Game.Common.Language;
using Game.Common.Data;
using Game.Events.Jacket;
using Game.Common.Delegate;
using GlobalData = Game.Common.GlobalData;

namespace Game.Scenario
{
    public class Scenario : MonoBehaviour
    {
        public const string SCENARIO_TEXT_PATH = "ScenarioText/";

        public DelegateConstant.VoidDelegate SendScenarioComplete;
        public DelegateConstant.VoidDelegate SendScenarioResult;
        public DelegateConstant.VoidDelegate SendScenarioSaveComplete;

        public AdvEngine advEngine;
        public AdvEngineStarter advEngineStarter;
        /// <summary>
        /// Static, so the wait state is shared by every scenario instance and is read and cleared
        /// by subclasses.
        /// </summary>
        public static bool IsWait;

        protected GameObject loadingUI;

        protected bool hasSendEvent = false;
        protected bool hasLoadUnread = false;
        protected Player lc;

        public void Skip(bool isSkip)
        {
            advEngine.Config.IsSkip = isSkip;
        }

        public void Auto(bool isAuto)
        {
            advEngine.Config.IsAutoBrPage = isAuto;
        }

        public void Save()
        {
            StartCoroutine(QuickSave());
        }

        IEnumerator QuickSave()
        {
            //End of frame で、キャプチャ
            yield return new WaitForEndOfFrame();

            //画面をキャプチャするテクスチャを生成
            advEngine.SaveManager.CaptureTexture =
                new Texture2D(1, 1);

            //クイックセーブ
            advEngine.QuickSave();

            //テクスチャはCaptureTextureで手動を削除しないとリークするので注意！
            advEngine.SaveManager.ClearCaptureTexture();
            // Runs only after the save and the texture cleanup, so listeners see a finished save.
            SendScenarioSaveComplete();
        }
        public void ShowOrHideLog(bool isShow)
        {
            if(isShow)
            {
                advEngine.UiManager.Status = AdvUiManager.UiStatus.Backlog;
            }
            else
            {
                advEngine.UiManager.Status = AdvUiManager.UiStatus.Default;
            }
        }
		/// <summary>
		/// Starts Utage at ScenarioController.CurrentScenarioLabel. The isSave flag is handled only
		/// by overrides such as NormalScenario.
		/// </summary>
		public virtual void Play(bool isSave = true)
		{
            advEngine.StartGame(ScenarioController.CurrentScenarioLabel);
		}
        protected void SetName()
        {
            // Scene data names take priority, and a null or empty first name falls back to the
            // player record. player_name joins first and last name with a space, so "A" and "B"
            // give "A B".
            if (GlobalData.PlayerSenceData.playerFirstName != null && GlobalData.PlayerSenceData.playerFirstName != ""){
                advEngine.Param.TrySetParameter("player_name", GlobalData.PlayerSenceData.playerFirstName + " " + GlobalData.PlayerSenceData.playerLastName);
                advEngine.Param.TrySetParameter("player_firstname", GlobalData.PlayerSenceData.playerLastName);
                advEngine.Param.TrySetParameter("player_lastname", GlobalData.PlayerSenceData.playerFirstName);
            }
            else 
            {
                // On the first call, lc is only fetched and no parameter is set. Names from the
                // player record are written on a later call.
                if (lc == null)
                {
                    lc = PlayerDataGetter.GetPlayer();
                }
                else
                {
                    advEngine.Param.TrySetParameter("player_name", lc.first_name + " " + lc.last_name);
                    advEngine.Param.TrySetParameter("player_firstname", lc.last_name);
                    advEngine.Param.TrySetParameter("player_lastname", lc.first_name);
                }
            }
        }
    }
}
