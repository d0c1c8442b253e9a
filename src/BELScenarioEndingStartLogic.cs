/*
 * Starts an ending sequence with a parameterless request. It stores the returned player, character
 * secrets and endings, then hands the whole response to ScenarioDataMediator before the callback.
 */
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Scenario;
using LitJson;

public class BELScenarioEndingStartLogic : BELGeneralAPILogic
{
    public BELScenarioEndingStartLogic():base()
    {
    }

    public override void SendAPIRequest ()
    {
        JsonData requestJson = new JsonData ();
        // The endpoint takes no parameters; one placeholder entry gives the body an object shape.
        requestJson[string.Empty] = (string.Empty);
        var json = requestJson.ToJson ();
        this.SendAPIRequest<BELResponse> (APIs.SCENARIO_ENDING_START, json);
    }

    public override void UpdateLocalDataAndCallDelegateFunction (object obj)
    {
        var belRes = obj as BELResponse;
        if (belRes.UPDATE_INFO != null) {
            PlayerDataSetter.SetPlayer(belRes.UPDATE_INFO.player);
            PlayerDataSetter.SetMCharacterSecretInfoDictionary (belRes.UPDATE_INFO.m_character_secret_info_list);
            PlayerDataSetter.SetPlayerEndingDictionary (belRes.UPDATE_INFO.player_ending_list);
            // Group progress is optional in this response; when it is absent, the previously
            // cached progress is kept.
            if(belRes.UPDATE_INFO.current_player_character_group_progress != null)
            {
                PlayerDataSetter.SetCurrentPlayerCharacterGroupProgress (belRes.UPDATE_INFO.current_player_character_group_progress);
            }
        }

        // Runs whether or not UPDATE_INFO was present.
        ScenarioDataMediator.GetData (belRes);

        // Unlike the ending-end call, the success flag here follows API_INFO.is_error.
        functionDel (!belRes.API_INFO.is_error, obj);

    }
}
