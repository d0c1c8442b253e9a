/*
 * Copies a BELResponse into ScenarioData, with one method for the main story and one for events.
 * Each clears the old state first and copies current_scenario_info only when it is present. It
 * then copies the fields for its branch and calls the matching Prepare method, so
 * CurrentScenarioType is ready for CheckNextStep or CheckEventNextStep.
 */
using Game.Common.Api.Model;
using UnityEngine;

namespace Game.Scenario
{
    /// <summary>
    /// APIレスポンスからシナリオデータを設定する
    /// </summary>
    public class ScenarioDataMediator
    {
        public static void GetData(BELResponse belResponse)
        {
            // Because of this clear, a response without current_scenario_info leaves UtageFileName
            // empty, and CONTINUE cannot be chosen.
            ScenarioData.ClearData();

            if (belResponse.API_INFO.current_scenario_info != null)
            {
                ScenarioData.UtageFilePath = belResponse.API_INFO.current_scenario_info.utage_file_path;
                ScenarioData.UtageFileName = belResponse.API_INFO.current_scenario_info.utage_file_name;
                ScenarioData.UtageFileType = belResponse.API_INFO.current_scenario_info.scenario_type;
                ScenarioData.CurrentScenarioID = belResponse.API_INFO.current_scenario_info.m_scenario_id;
                ScenarioData.CurrentChapterGroupID = belResponse.API_INFO.current_scenario_info.m_chapter_group_id;
            }
            // Copied even when null, so a response without choices or a checkpoint falls through
            // to the lower priorities.
            ScenarioData.ScenarioChoiceList = belResponse.API_INFO.scenario_choice_list;
            ScenarioData.ScenarioCheckPoint = belResponse.API_INFO.scenario_check_point;
            ScenarioData.isFavorUp = belResponse.API_INFO.is_favor_up;
            ScenarioData.PrepareData();
        }

        /// <summary>
        /// Events用データ設定
        /// </summary>
        public static void GetEventData(BELResponse belResponse)
        {
            ScenarioData.ClearData();

            if (belResponse.API_INFO.current_scenario_info != null)
            {
                ScenarioData.UtageFilePath = belResponse.API_INFO.current_scenario_info.utage_file_path;
                ScenarioData.UtageFileName = belResponse.API_INFO.current_scenario_info.utage_file_name;
                ScenarioData.UtageFileType = belResponse.API_INFO.current_scenario_info.scenario_type;
                ScenarioData.CurrentScenarioID = belResponse.API_INFO.current_scenario_info.m_scenario_id;
                ScenarioData.CurrentChapterGroupID = belResponse.API_INFO.current_scenario_info.m_chapter_group_id;
            }

            // The event status comes from UPDATE_INFO; without progress it stays at the 0 set by
            // ClearData, so the status-based RESULT case cannot apply.
            if (belResponse.UPDATE_INFO.current_event_character_progress != null)
            {
                ScenarioData.CurrentEventStatus = belResponse.UPDATE_INFO.current_event_character_progress.event_status;
            }
            
            ScenarioData.ScenarioEventsCheckPoint = belResponse.API_INFO.event_scenario_check_point;
            ScenarioData.chapterBonusItemList = belResponse.API_INFO.chapter_bonus_item_list;
            ScenarioData.PrepareEventData();
        }
    }
}
