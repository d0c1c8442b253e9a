/*
 * Runs a normal story chapter on the Utage AdvEngine. Update polls the engine's loading flags each
 * frame and shows a short loading overlay while the engine loads. After boot loading ends, it
 * replays the saved backlog text once, then decides once whether to quick-load a save or start
 * fresh. The scenario path is rebuilt from the player's current character group and chapter group
 * before any play or load. OnWait and Resume share the static IsWait flag with the base class.
 */
using UnityEngine;
using Utage;
using Game.DownloadPlugin.Download.Manager;
using Game.Common.Api.Model;
using Game.Common.Scene;
using Game.Common.Api.BusinessEntities;
using Game.Common.Popup;
using Game.Common.Factory;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Loading;
using Game.Common.Sound;
using Game.Api.Model.PlayerSignIn;

namespace Game.Scenario
{
    public class NormalScenario : Scenario
    {
        /// <summary>
        /// Set once the saved backlog text has been replayed from Update, so that replay happens at
        /// most once per instance.
        /// </summary>
        private bool hasLoadText = false;
        private AdvCommandSendMessage currentCommand;

        private void Start()
        {
            GetPath();
            SoundControll.getInstance().DeleteAllSounds();
        }
		/// <summary>
		/// Rebuilds the path, replays any saved backlog, returns the UI to the default view, starts
		/// the engine at the current label and clears the wait state. Saving is skipped when called
		/// with false, as Load and CheckIfLoad do.
		/// </summary>
		public override void Play(bool isSave=true)
        {
            GetPath();
            ScenarioBacklog.LoadText(SCENARIO_TEXT_PATH + ScenarioData.CurrentChapterGroupID + "_" + ScenarioData.UtageFileName, advEngine);
            ShowOrHideLog(false);
			base.Play(isSave);
			Resume();
			if (isSave) {
				ScenarioController.GetInstance().SaveScenario(null);
			}
        }
        private void GetPath()
        {
            ScenarioController.scenarioPath =
                PlayerDataGetter.GetPlayerCharacterGroupDictionary()[PlayerDataGetter.GetPlayer().current_player_character_group_id].m_character_group_id + "/"
                + ScenarioData.CurrentChapterGroupID;
        }
        private void Load()
        {
            ScenarioController.scenarioPath =
                PlayerDataGetter.GetPlayerCharacterGroupDictionary()[PlayerDataGetter.GetPlayer().current_player_character_group_id].m_character_group_id + "/"
                + ScenarioData.CurrentChapterGroupID;
            Resume();
            // A backlog file for this chapter is taken as the sign that a quick save exists.
            // Without one, the chapter restarts from its label without saving.
            if (FileManager.Exists(FileManager.PathFormat(SCENARIO_TEXT_PATH + ScenarioData.CurrentChapterGroupID + "_" + ScenarioData.UtageFileName)))
            {
                advEngine.QuickLoad();
            }
            else
            {
                Play(false);
            }
        }

        /// <summary>
        /// Guards the overlay fade so it runs once per loading phase. It is reset when a new
        /// overlay is created and by Resume.
        /// </summary>
        private bool hasInit = false;
        
        private void Update()
        {
            // The branches are exclusive, so the text replay and the load check run only on frames
            // where neither overlay branch matches. Each of them runs once because of its flag.
            if(advEngine.IsLoading && loadingUI == null)
            {
                loadingUI = GameObjectFactory.Create(
                    "Game/Common/Prefab/ShortLoading",
                    SceneConstant.UIContainer.transform);
                hasInit = false;
            }
            else if (!advEngine.IsLoading && !advEngine.IsWaitBootLoading && loadingUI != null)
            {
                if (!hasInit)
                {
                    loadingUI.GetComponent<ShortLoading>().FadeOut();
                    hasInit = true;
                    ScenarioController.GetInstance().ShowOrHideContainer(false, true);
                }
            }
            else if (!advEngine.IsWaitBootLoading && !hasLoadText)
            {
                hasLoadText = true;
                ScenarioBacklog.LoadText(FileManager.PathFormat(SCENARIO_TEXT_PATH + ScenarioData.CurrentChapterGroupID + "_" + ScenarioData.UtageFileName), advEngine);
            }
            else if (!advEngine.IsWaitBootLoading && !hasLoadUnread)
            {
                hasLoadUnread = true;
                CheckIfLoad();
            }
        }
        private void CheckIfLoad()
        {
            if (ScenarioLoaderChecker.GetInstance().CheckIfLoad())
            {
                Load();
            }
            else
            {
                Play(false);
            }
        }
        private void Resume()
        {
            IsWait = false;
            hasInit = false;
        }
        private void OnWait(AdvCommandSendMessage command)
        {
            currentCommand = command;
            // Only the first wait message while not waiting sends the result callback. Later ones
            // just replace currentCommand until Resume clears IsWait.
            if (!IsWait)
            {
                IsWait = currentCommand.IsWait = true;
                SendScenarioResult();
            }
        }
	}
}
