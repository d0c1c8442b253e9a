/*
 * Holds the server-reported scenario state in static fields that ScenarioDataMediator fills and
 * ScenarioController reads. PrepareData and PrepareEventData reduce that state to a single
 * ScenarioResultType using a fixed priority. ClearData resets most fields before each fill, so
 * data from an earlier response does not leak into the choice.
 */
using System.Collections.Generic;
using Game.Common.Api.Model;
using UnityEngine;

namespace Game.Scenario
{
    /// <summary>
    /// シナリオデータの作成
    /// </summary>
    public class ScenarioData
    {
        /// <summary>
        /// UTAGEファイルのあるリソースのパス
        /// </summary>
        public static string UtageFilePath;

        /// <summary>
        /// UTAGEファイル名
        /// </summary>
        public static string UtageFileName;

        /// <summary>
        /// シナリオ種類
        /// </summary>
        public static int UtageFileType = 0;

        /// <summary>
        /// 現在シナリオID
        /// </summary>
        public static int CurrentScenarioID = 0;

        /// <summary>
        /// 現在シナリオグループID
        /// </summary>
        public static int CurrentChapterGroupID = 0;

        /// <summary>
        /// Eventのステータス
        /// </summary>
        public static int CurrentEventStatus = 0;

        /// <summary>
        /// シナリオの選択肢リスト
        /// </summary>
        public static List<ScenarioChoice> ScenarioChoiceList;

        /// <summary>
        /// チェックポイント
        /// </summary>
        public static ScenarioCheckPoint ScenarioCheckPoint;

        /// <summary>
        /// シナリオ終了詳細
        /// </summary>
        public static ScenarioResultType CurrentScenarioType = ScenarioResultType.NONE;

        /// <summary>
        /// 好感度アップ
        /// </summary>
        public static bool isFavorUp;

        /// <summary>
        /// チャプター完了獲得項目
        /// </summary>
        public static List<Common.Api.Model.EventChapterBonusItem> chapterBonusItemList;

        /// <summary>
        /// Events用チェックポイント
        /// </summary>
        public static ScenarioEventsCheckPoint ScenarioEventsCheckPoint;

        /// <summary>
        /// Eventのシナリオ終了詳細を判定する
        /// </summary>
        public static void PrepareEventData()
        {

            // Event priority: a checkpoint with a non-zero id comes first, then a pending file
            // name means CONTINUE, then event status 2 means RESULT, otherwise NONE. E.g.
            // checkpoint id 0, an empty name and status 2 give RESULT.
            if (ScenarioEventsCheckPoint != null && ScenarioEventsCheckPoint.m_event_check_point_id != 0) {
                CurrentScenarioType = ScenarioResultType.CHECKPOINT;
            } else if (!string.IsNullOrEmpty(UtageFileName)) {
                CurrentScenarioType = ScenarioResultType.CONTINUE;
            } else if (CurrentEventStatus == 2) {
                CurrentScenarioType = ScenarioResultType.RESULT;
            } else {
                CurrentScenarioType = ScenarioResultType.NONE;
            }

        }

        /// <summary>
        /// シナリオ終了詳細を判定する
        /// </summary>
		public static void PrepareData()
        {
            // Main-story priority: any checkpoint object, then any choice list (an empty list
            // counts, since only null is tested), then a pending file name, then the favor flag.
            // E.g. null checkpoint and choices, an empty name and isFavorUp true give RESULT.
            if (ScenarioCheckPoint != null)
            {
                CurrentScenarioType = ScenarioResultType.CHECKPOINT;
            }
            else if (ScenarioChoiceList != null)
            {
                CurrentScenarioType = ScenarioResultType.CHOICE;
            }
            else if (!string.IsNullOrEmpty(UtageFileName))
            {
                CurrentScenarioType = ScenarioResultType.CONTINUE;
            }
            else if (isFavorUp)
            {
                CurrentScenarioType = ScenarioResultType.RESULT;
            }
            else
            {
                CurrentScenarioType = ScenarioResultType.NONE;
            }
        }

        /// <summary>
        /// データの消去
        /// </summary>
        public static void ClearData()
        {
            // UtageFilePath, UtageFileType and isFavorUp are not reset here; the main-story fill
            // overwrites isFavorUp each time.
            UtageFileName = string.Empty;
            CurrentScenarioID = 0;
            CurrentChapterGroupID = 0;
            ScenarioChoiceList = null;
            ScenarioCheckPoint = null;
            ScenarioEventsCheckPoint = null;
            CurrentScenarioType = ScenarioResultType.NONE;
            CurrentEventStatus = 0;
            chapterBonusItemList = null;
        }
    }
}
