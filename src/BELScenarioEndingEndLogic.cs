/*
 * Ends the current scenario ending. The request carries ScenarioData.CurrentScenarioID. The
 * response's UPDATE_INFO overwrites album music, CG, character secrets, group progress, album
 * scenarios and saves in the local player store before the callback fires. The message box is
 * refreshed only for one particular ending id.
 */
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Scenario;
using LitJson;

public class BELScenarioEndingEndLogic : BELGeneralAPILogic
{
    public BELScenarioEndingEndLogic():base()
    {
    }

    public override void SendAPIRequest ()
    {

        JsonData requestJson = new JsonData ();

        requestJson["m_scenario_id"] = ScenarioData.CurrentScenarioID;

        var json = requestJson.ToJson ();

        this.SendAPIRequest<BELResponse> (APIs.SCENARIO_ENDING_END, json);
    }

    public override void UpdateLocalDataAndCallDelegateFunction (object obj)
    {
        // obj is expected to be a BELResponse; any other type makes belRes null and the next line
        // throws.
        var belRes = obj as BELResponse;

        if (belRes.UPDATE_INFO != null) {
            PlayerDataSetter.SetPlayerAlbumMusicDictionary (belRes.UPDATE_INFO.player_album_music_list);
            PlayerDataSetter.SetPlayerAlbumCGInfoDictionary (belRes.UPDATE_INFO.player_album_cg_info_list);
            PlayerDataSetter.SetMCharacterSecretInfoDictionary (belRes.UPDATE_INFO.m_character_secret_info_list);
            PlayerDataSetter.SetCurrentPlayerCharacterGroupProgress (belRes.UPDATE_INFO.current_player_character_group_progress);
            PlayerDataSetter.SetPlayerAlbumScenarioInfoDictionary (belRes.UPDATE_INFO.player_album_scenario_info_list);
            PlayerDataSetter.SetPlayerSaveDictionary (belRes.UPDATE_INFO.player_save_list);
            // current_player_character_group_progress is read without a null check, so it must be
            // present whenever UPDATE_INFO is.
            if (belRes.UPDATE_INFO.current_player_character_group_progress.m_ending_id == 999999) {
                // For any other ending id, the cached message box list and count stay as they
                // were.
                PlayerDataSetter.SetMessageBoxDictionary (belRes.UPDATE_INFO.message_box_list);
                PlayerDataSetter.SetMessageBoxCount (belRes.UPDATE_INFO.message_box_count);
            }
        }

        // Success is always reported, whatever API_INFO.is_error says.
        functionDel (true, obj);
    }
    
}
