/*
 * Drives scenario playback through a lazily created singleton. PlaySingle stores the label queue,
 * the script path with its type prefix and the return screen, then calls Play. Play uses a shared
 * flag to block a second start, loads the Scenario scene additively, and waits for the loading UI
 * to go away. At that point LoadingCompleteHandler binds the engine's scenario and its completion
 * callbacks. Each completion pops the finished label and either resumes with the next one or sends
 * the end request, closes the scenario and runs the caller's callback. CheckNextStep and
 * CheckEventNextStep read the result type prepared in ScenarioData to choose the page that opens
 * next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common.Delegate;
using Utage;
using Game.Common.Data;
using Game.Common.View;
using Game.Common.Sound;
using Game.Main.StoryPage;
using Game.DownloadPlugin.Download.Manager;
using Game.Common.Net;
using System.IO;
using Game.Common.Api.Model;
using Game.Events.StoryPage;
using VoidDelegate = Game.Common.Delegate.DelegateConstant.VoidDelegate;

namespace Game.Scenario
{
	/// <summary>
	/// シナリオ再生に関する処理を管理するクラス
	/// </summary>
	public class ScenarioController
	{
		/// <summary>
		/// Speaker label attached to a chosen option, both in the live backlog and in the saved
		/// choice record; see AddChoiceLog.
		/// </summary>
		private const string CHOOSE_NOTICE = "Your choice is";
        /// <summary>
        /// Both URLs are built once, when the type is initialised, by appending a fixed path to the
        /// ServiceConfig prefix; a later change to that prefix does not rebuild them.
        /// </summary>
        public static string URL_Scenario_Data = string.Format(ServiceConfig.COMMON_SERVER_IP_ADDRESS + "{0}", "/utagefiles/Boot.tsv");
        public static string URL_Resource_Dir = string.Format(ServiceConfig.COMMON_SERVER_IP_ADDRESS + "{0}", "/utagefiles/");
        /// <summary>
        /// Relative script path, shared statically. PlaySingle resets it and CheckTypeAndPath
        /// prefixes the function type name, e.g. path "ch1/sc1" with type normal becomes
        /// "normal/ch1/sc1".
        /// </summary>
        public static string scenarioPath;
		/// <summary>
		/// シナリオを開始した時点のラベル番号
		/// </summary>
		public static string CurrentScenarioLabel = "Start";
        /// <summary>
        /// Single instance handed out by GetInstance; created on the first call and never reset in
        /// this class.
        /// </summary>
        private static ScenarioController SCENARIOCONTROLLER;

        /// <summary>
        /// シナリオデータ
        /// </summary>
        public Scenario scenario;
        /// <summary>
        /// Prefab path of the screen Close opens afterwards, or null when the entrance is None; set
        /// by CheckEnrtrance.
        /// </summary>
        public string scenarioEntrancePath;
        /// <summary>
        /// Last type recognised by CheckScenarioFunctionType; an unmatched number keeps the
        /// previous value. ScenarioCompleteHandler reads it to choose the end request.
        /// </summary>
        public ScenarioFunctionType scenarioFunctionType;

        public ScenarioType scenarioType;
		/// <summary>
		/// Labels still to play, with index 0 the one currently playing. PlaySingle stores the
		/// caller's list object itself, so the RemoveAt in ScenarioCompleteHandler also shrinks the
		/// caller's list.
		/// </summary>
		private List<string> scenarioLabelList;
        /// <summary>
        /// Caller callback, invoked only after the last queued label completes and the scenario has
        /// been closed.
        /// </summary>
        public VoidDelegate ScenarioComplete;
        /// <summary>
        /// Shared sender, assigned when GetInstance first creates the singleton.
        /// </summary>
        private static ScenarioAPISender scenarioAPISender;
        /// <summary>
        /// Set by ShowBonus so the chapter bonus dialog is offered at most once; nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool isShowChapterBonus;
		public bool isShowMenu = true;

		/// <summary>
		/// The first call creates both the singleton and the shared API sender.
		/// </summary>
		public static ScenarioController GetInstance()
		{
			if (SCENARIOCONTROLLER == null)
			{
				SCENARIOCONTROLLER = new ScenarioController();
                scenarioAPISender = ScenarioAPISender.GetInstance();
            }
			return SCENARIOCONTROLLER;
		}

		/// <summary>
		/// シナリオ再生開始
		/// </summary>
		/// <param name="currentScenarioLabel">シナリオを開始するラベル</param>
		public void Play(string currentScenarioLabel = "",ScenarioType type=ScenarioType.Normal)
		{
            // Re-entry guard: while a scenario is being read, a second Play returns at once. Close
            // clears the flag again.
            if (TicketCheck.isReadScenario) {
                return;
            }
            TicketCheck.isReadScenario = true;
            CurrentScenarioLabel = currentScenarioLabel;
            scenarioType = type;
            // The scenario object exists only after the additive load, so binding waits for this
            // event. The handler unsubscribes itself, so subscriptions do not pile up across
            // plays.
            SceneConstant.sceneController.sendDestroyLoadingUI += new VoidDelegate(LoadingCompleteHandler);
			SceneConstant.sceneController.LoadAdditive(SceneEnum.Scenario);
			// Raises the main camera's depth to 10 for the scenario; LeaveTo and the event RESULT
			// branch set it back to 0.
			Camera.main.depth = 10;
		}

		/// <summary>
		/// Maps the number to ScenarioFunctionType, stores it in the field and returns the enum
		/// name, which becomes the first folder of scenarioPath. E.g. the value of
		/// ScenarioFunctionType.bonus returns "bonus".
		/// </summary>
		private string CheckScenarioFunctionType(int t)
		{
            switch (t)
            {
                case (int)ScenarioFunctionType.tutorial:
                    scenarioFunctionType = ScenarioFunctionType.tutorial;
                    break;
                case (int)ScenarioFunctionType.normal:
                    scenarioFunctionType = ScenarioFunctionType.normal;
                    break;
                case (int)ScenarioFunctionType.bonus:
                    scenarioFunctionType = ScenarioFunctionType.bonus;
                    break;
                case (int)ScenarioFunctionType.ending:
                    scenarioFunctionType = ScenarioFunctionType.ending;
                    break;
                case (int)ScenarioFunctionType.gacha:
                    scenarioFunctionType = ScenarioFunctionType.gacha;
                    break;
                case (int)ScenarioFunctionType.secret:
                    scenarioFunctionType = ScenarioFunctionType.secret;
                    break;
                case (int)ScenarioFunctionType.album:
                    scenarioFunctionType = ScenarioFunctionType.album;
                    break;
                case (int)ScenarioFunctionType.events:
                    scenarioFunctionType = ScenarioFunctionType.events;
                    break;
                default:
                    break;
            }
            return scenarioFunctionType.ToString();
        }

		/// <summary>
		/// Changes the static path in place. Each call adds one more prefix, which is why
		/// PlaySingle resets scenarioPath from its argument just before calling it.
		/// </summary>
		private void CheckTypeAndPath(string type) {
                scenarioPath = type + "/" + scenarioPath;
		}

		/// <summary>
		/// Builds the return prefab path from a folder plus the enum name, e.g. Bonus gives
		/// "Game/Main/Bonus/Prefab/Bonus". NameEntry and CharacterSelect share the prologue folder.
		/// None yields null, so Close opens no return page.
		/// </summary>
		private void CheckEnrtrance(ScenarioEntrance entrance) {

            switch ((int)entrance)
            {
                case (int)ScenarioEntrance.Album:
                    scenarioEntrancePath = "Game/Main/Album/Prefab/";
                    break;
                case (int)ScenarioEntrance.Bonus:
                    scenarioEntrancePath = "Game/Main/Bonus/Prefab/";
                    break;
                case (int)ScenarioEntrance.GachaGet:
                    scenarioEntrancePath = "Game/Main/Gacha/Prefab/";
                    break;
                case (int)ScenarioEntrance.MyPage:
                    scenarioEntrancePath = "Game/Main/Mypage/Prefab/";
                    break;
                case (int)ScenarioEntrance.NameEntry:
                case (int)ScenarioEntrance.CharacterSelect:
                    scenarioEntrancePath = "Game/Prologue/Prefab/";
                    break;
                default:
                    break;
            }
            if ((int)entrance != (int)ScenarioEntrance.None) {
                scenarioEntrancePath = scenarioEntrancePath + entrance.ToString();
            } else {
                scenarioEntrancePath = null;
            }
        }
		/// <summary>
		/// 単一シナリオ再生
		/// </summary>
		/// <param name="path">パス</param>
		/// <param name="currentScenarioLabel">開始ラベル</param>
		/// <param name="entrance">戻る場所</param>
		/// <param name="complete">完了コールバック</param>
		public void PlaySingle(int type,string path, string currentScenarioLabel = "", ScenarioEntrance entrance = ScenarioEntrance.None, VoidDelegate complete = null, bool showMenu = true)
		{
            int scenarioFunctionType = type;
            string scenarioPath = path;

			// Wraps the single start label in a new list so that the list overload runs the label
			// queue.
			var list = new List<string>();
			list.Add(currentScenarioLabel);
			PlaySingle(scenarioFunctionType, scenarioPath, list,entrance, complete,showMenu);
		}

		/// <summary>
		/// The list must hold at least one label, because index 0 is read at the end. The type is
		/// forced to Single whatever was set before, and the default entrance here is Album rather
		/// than None.
		/// </summary>
		public void PlaySingle(int type,string path, List<string> list, ScenarioEntrance entrance = ScenarioEntrance.Album, VoidDelegate complete = null,bool showMenu = true)
		{
			scenarioLabelList = list;
			scenarioPath = path;
			scenarioType = ScenarioType.Single;

			ScenarioComplete = complete;
			isShowMenu = showMenu;
            CheckTypeAndPath(CheckScenarioFunctionType(type));
            CheckEnrtrance(entrance);

			Play(scenarioLabelList[0], scenarioType);

            
		}

		/// <summary>
		/// スキップするか
		/// </summary>
		/// <param name="isSkip">スキップのハンドル</param>
		public void Skip(bool isSkip)
		{
			// Forwards to the bound scenario, which exists only after LoadingCompleteHandler has
			// run; the same applies to Auto, ShowOrHideLog and ClearBacklog.
			scenario.Skip(isSkip);
		}

		/// <summary>
		/// 自動再生するか
		/// </summary>
		/// <param name="isAuto">自動再生のハンドル</param>
		public void Auto(bool isAuto)
		{
			scenario.Auto(isAuto);
		}

		/// <summary>
		/// シナリオ途中から再開する
		/// </summary>
		/// <param name="scenarioLabel">中断したラベル</param>
		public void ContinuePlay(string scenarioLabel = null)
		{
            // Tears down the scenario container before resuming. Without a label, the file name
            // the server reported in ScenarioData is used as the label.
            SceneConstant.scenarioContainer.DestroyAndHide();
			if (!string.IsNullOrEmpty(scenarioLabel))
			{
				CurrentScenarioLabel = scenarioLabel;
			}
			else
			{
				CurrentScenarioLabel = ScenarioData.UtageFileName;
			}

			scenario.Play(true);
		}

		/// <summary>
		/// シナリオのログを出す/隠す
		/// </summary>
		/// <param name="isShow">ログを出すか</param>
		public void ShowOrHideLog(bool isShow)
		{
			scenario.ShowOrHideLog(isShow);
		}

		/// <summary>
		/// シナリオを閉じる
		/// </summary>
		public void Close()
		{
            // The guard is cleared before the early return, so Play works again even when no
            // engine was bound.
            TicketCheck.isReadScenario = false;
			if (scenario.advEngine == null)
				return;
			foreach (var graphGroup in scenario.advEngine.GraphicManager.allGruop)
			{
                graphGroup.FadeOutAll(0.5f);//仕様変更　ロード、セットを行わないからフェードでキャラを削除
            }

			// Input to the scenario canvas is blocked at once, while the engine is cleared only
			// when the 0.5 s fade completes, alongside the character fades above.
			var canvasGroup = GameObject.Find("Scenario").GetComponent<ScenarioEngineController>().canvasGroup;
			canvasGroup.blocksRaycasts = false;
			canvasGroup.DOFade(0, 0.5f).OnComplete(DestroyScenarioHandler);

			// The return screen opens immediately, without waiting for the fade to finish.
			if (!string.IsNullOrEmpty(scenarioEntrancePath))
			{
				LeaveTo(scenarioEntrancePath);
			}
		}

		/// <summary>
		/// 完全にシナリオを削壊する
		/// </summary>
		private void DestroyScenarioHandler()
		{
			// Clears the engine, destroys the scenario object after a further 0.5 s, then asks the
			// asset manager to drop files no longer in use.
			scenario.advEngine.Clear();
			GameObject.Destroy(scenario.gameObject, 0.5f);
            AssetFileManager.GetInstance().ClearUnuseFile();
        }

		private void LoadingCompleteHandler()
		{
			// Unsubscribes first, so this handler runs once for each Play.
			SceneConstant.sceneController.sendDestroyLoadingUI -= LoadingCompleteHandler;

			// Binds the engine's scenario and sends its completion and result events back into
			// this controller.
			scenario = GameObject.Find("Scenario").GetComponent<ScenarioEngineController>().scenario;
            scenario.SendScenarioComplete = ScenarioCompleteHandler;
            scenario.SendScenarioResult = ScenarioResultHandler;
        }

		public void ClearBacklog()
		{
			scenario.advEngine.BacklogManager.Clear();
        }

		/// <summary>
		/// Result event from the engine: sends the generic scenario end request.
		/// </summary>
		private void ScenarioResultHandler() {
            scenarioAPISender.SendScenarioEndAPI();
        }

        /// <summary>
		/// シナリオ終了時のコールバック
		/// </summary>
		private void ScenarioCompleteHandler()
		{
            // Drops the label that just finished. If labels remain, the next one resumes on the
            // same engine, e.g. a queue ["A","B"] plays A, then B, then takes the closing branch.
            scenarioLabelList.RemoveAt(0);

			if (scenarioLabelList.Count > 0)
			{
				ContinuePlay(scenarioLabelList[0]);
			}
			else
			{
                //シナリオが終わったらシナリオAPI送る
                if (scenarioFunctionType == (ScenarioFunctionType.ending))
                {
                    scenarioAPISender.SendScenarioEndingEndAPI();
                }
                else if (scenarioFunctionType == (ScenarioFunctionType.events))
                {
                    scenarioAPISender.SendScenarioEventsEndAPI();
                }
                // Close resets the guard and starts the fades. Pages are then shown and the
                // scenario container hidden before the caller's callback runs.
                Close();
                ShowOrHideContainer(true, false);

                if (ScenarioComplete != null) {
                    ScenarioComplete.Invoke();
                }
			}
		}
        
        /// <summary>
        /// Pushes MyPage with true as the third argument, unlike LeaveTo, and leaves the camera
        /// depth unchanged.
        /// </summary>
        public void GotoMyPage()
        {
            StackViewFactory.Create("Game/Main/MyPage/Prefab/MyPage", SceneConstant.sceneContainer.pageContainer, true);
        }


        /// <summary>
        /// Toggles the page container and the scenario container separately; the completion paths
        /// pass (true, false) to return to normal pages.
        /// </summary>
        public void ShowOrHideContainer(bool isShowSceneContainer, bool isShowScenarioContainer)
		{
			SceneConstant.sceneContainer.ShowOrHide(isShowSceneContainer);
			SceneConstant.scenarioContainer.ShowOrHide(isShowScenarioContainer);
		}

		/// <summary>
		/// セーブ実行
		/// </summary>
		public void SaveScenario(VoidDelegate voidDelegate = null)
		{
			// Saves the current scenario and passes the optional callback to the saver unchanged.
			ScenarioSaver.GetInstance().Save(scenario, voidDelegate);
		}

		/// <summary>
		/// 分岐選択時の記録処理
		/// </summary>
		/// <param name="message">選んだ結果メッセージ</param>
		public void AddChoiceLog(string message)
		{
			// Records the choice twice: in the live backlog under the CHOOSE_NOTICE speaker, and
			// in ScenarioBacklog's saved choices.
			scenario.advEngine.BacklogManager.AddLog(message, CHOOSE_NOTICE, null);
			ScenarioBacklog.SaveChoice(CHOOSE_NOTICE, message);
		}

		/// <summary>
		/// シナリオデータを破壊する
		/// </summary>
		public void ClearCurrentScenarioData()
		{
            // Sets the loader status, deletes the cached ScenarioText folder if it exists, then
            // empties the backlog. That last step needs the scenario to be bound.
            ScenarioLoaderChecker.GetInstance().SetScenarioStatus(true);
			//前回データを破壊する
			if (FileManager.DirectoryExists(FileManager.PathFormat("ScenarioText/")))
			{
				FileManager.DeleteFolder(FileManager.PathFormat("ScenarioText/"));
			}

			ClearBacklog();
		}

#region チェックシナリオ次の段階
		/// <summary>
		/// 次のシナリオを表現する
		/// </summary>
		public void CheckNextStep()
		{
			// Acts on the type computed by ScenarioData.PrepareData. NONE and RESULT close the
			// scenario to story pages, CONTINUE resumes the saved file, CHOICE saves and then
			// shows the choice UI, CHECKPOINT picks a checkpoint page, and any other value does
			// nothing.
			switch (ScenarioData.CurrentScenarioType)
			{
				case ScenarioResultType.NONE:
					ClearCurrentScenarioData();
					GetInstance().Leave("Game/Main/StoryPage/Prefab/TicketCheck");
					// Offered only once per controller, because ShowBonus sets isShowChapterBonus.
					if (!isShowChapterBonus)
					{
						ShowBonus();
					}
					break;

				case ScenarioResultType.RESULT:
					ClearCurrentScenarioData();
					GetInstance().Leave("Game/Main/StoryPage/Prefab/StoryResult");
					// Runs only when the bonus has not been shown before and ShowBonus now finds
					// no bonus item. In every other case the result page is left as created.
					if (!isShowChapterBonus && !ShowBonus())
					{
						// Looks for a direct child named StoryResult; when none is found, the
						// setup is skipped.
						Transform result = SceneConstant.sceneContainer.pageContainer.FindChild("StoryResult");
						if (result != null)
						{
							StoryResult sc = result.GetComponent<StoryResult>();
							sc.SetBeforePlayerCharacterGroup(ScenarioAPISender.GetInstance().beforePlayerCharacterGroup);
							sc.canShowHeartEffect = true;
						}
					}
					break;

				case ScenarioResultType.CONTINUE:
					ContinuePlay(ScenarioData.UtageFileName);
					break;

				case ScenarioResultType.CHOICE:
				    // Saves before the choice UI appears, so the state from before the choice is
				    // kept.
				    SaveScenario(null);
					SceneConstant.scenarioContainer.Choose();
					break;
				case ScenarioResultType.CHECKPOINT:
					ClearCurrentScenarioData();
					CheckTypeOfCheckpoint();
					break;
				default:
					break;
			}
        }

        /// <summary>
        /// 次のシナリオを表現する(Event)
        /// </summary>
        public void CheckEventNextStep()
        {

            // Reads the type from PrepareEventData. Only CHECKPOINT, NONE and RESULT are handled,
            // so CONTINUE or CHOICE does nothing here.
            if (ScenarioData.CurrentScenarioType == ScenarioResultType.CHECKPOINT)
            {
                CheckEventTypeOfCheckpoint();
            }
            else if (ScenarioData.CurrentScenarioType == ScenarioResultType.NONE)
            {
                Leave("Game/Events/StoryPage/Prefab/EventTicketCheck");
            }
            else if (ScenarioData.CurrentScenarioType == ScenarioResultType.RESULT)
            {
                // Opens the end page itself, then closes and resets the camera instead of going
                // through Leave.
                StackViewFactory.Create("Game/Events/StoryPage/Prefab/EventScenarioEndPage", SceneConstant.sceneContainer.pageContainer,false);
                Close();
                ShowOrHideContainer(true, false);
                Camera.main.depth = 0;
            }
        }

        private void CheckEventTypeOfCheckpoint()
        {

            // Status 9 opens the final page. Status 0 or 1 opens the jacket page when the event
            // checkpoint's point is 0 and the normal page otherwise. Any other status opens
            // nothing.
            if (PlayerDataGetter.GetCurrentEventCharacterProgress().event_status == 9)
            {
                Leave("Game/Events/StoryPage/Prefab/EventFinalCheckPoint");
            }
            else if ((PlayerDataGetter.GetCurrentEventCharacterProgress().event_status == 0) ||
                (PlayerDataGetter.GetCurrentEventCharacterProgress().event_status == 1))
            {
                if (ScenarioData.ScenarioEventsCheckPoint.point == 0)
                {
                    Leave("Game/Events/StoryPage/Prefab/EventJacketCheckPoint");
                    EventJacketCheckPoint.isNeedShowAnim = true;
                }
                else
                {
                    Leave("Game/Events/StoryPage/Prefab/EventNormalCheckPoint");
                }
            }
        }

        private void CheckTypeOfCheckpoint()
		{
			// An id other than -1 picks the jacket page when fan_num is 0 and the fan page for any
			// other count. An id of -1 opens the final page, with its first-entry flag set before
			// the page is created. Each branch offers the bonus dialog once.
			if (ScenarioData.ScenarioCheckPoint.m_check_point_id != -1)
			{
				if (ScenarioData.ScenarioCheckPoint.fan_num == 0)
				{
					Leave("Game/Main/StoryPage/Prefab/JacketCheckPoint");
					JacketCheckPoint.isNeedShowAnim = true;
					if (!isShowChapterBonus)
					{
						ShowBonus();
					}
				}
				else
				{
					Leave("Game/Main/StoryPage/Prefab/FanCheckPoint");
					FanCheckPoint.isNeedShowAnim = true;
					if (!isShowChapterBonus)
					{
						ShowBonus();
					}
				}
			}
			else
			{
				FinalCheckPoint.isFirstEntry = true;
				Leave("Game/Main/StoryPage/Prefab/FinalCheckPoint");
				if (!isShowChapterBonus)
				{
					ShowBonus();
				}
			}
		}
#endregion

		/// <summary>
		/// チャプター完了獲得項目モーダル
		/// </summary>
		public bool ShowBonus()
		{
			// Opens the bonus dialog when the sender's last response carries a bonus item and
			// returns whether it did. The once-only flag is set either way.
			bool sc = false;
			if (scenarioAPISender.belResponse.API_INFO.chapter_bonus_item != null)
			{
                GameObject obj = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/ChapterBonusItemDlg", SceneConstant.UIContainer.transform);
                ChapterBonusItemDlg cb = obj.GetComponent<ChapterBonusItemDlg>();
                cb.SetData(scenarioAPISender.belResponse.API_INFO.chapter_bonus_item);

				sc = true;
			}

			isShowChapterBonus = true;
			return sc;
		}

		/// <summary>
		/// 単一シナリオの場合シナリオ閉じる
		/// </summary>
		/// <param name="str"></param>
		public void Leave(string str)
		{
			// When an entrance path is set, Close has already opened that page, and the page given
			// here is created after it.
			Close();
			ShowOrHideContainer(true, false);
			LeaveTo(str);
		}

		/// <summary>
		/// 指定の画面へ遷移する
		/// </summary>
		/// <param name="str"></param>
		public void LeaveTo(string str)
		{
			// Pushes the page with false as the third argument and resets the camera depth that
			// Play raised.
			StackViewFactory.Create(str, SceneConstant.sceneContainer.pageContainer, false);
            Camera.main.depth = 0;

        }

		/// <summary>
		/// シナリオデータを送信する(選択肢API)
		/// </summary>
		/// <param name="scenarioChoice">ScenarioChoice</param>
		public void SendScenarioChoiceAPI(ScenarioChoice scenarioChoice)
		{
            // Passes the choice straight to the shared sender.
            scenarioAPISender.SendScenarioChoiceAPI(scenarioChoice);
		}
    }
}
