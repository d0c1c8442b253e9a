/** 解锁秘密
 * 
 * 
 * 
 */

using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;

namespace Game.Common.Api.BusinessEntities
{
	/// <summary>
	/// Unlocks the character secret character_secret_id through the scenario secret endpoint.
	/// </summary>
	public class BELOpenSecretLogic : BELGeneralAPILogic
    {
        public int character_secret_id;

		public BELOpenSecretLogic()
		{

		}

		public override void SendAPIRequest()
		{
            JsonData data = new JsonData ();
			
            data["m_character_secret_id"] = (int)character_secret_id;
			
			
            string parameterJson = data.ToJson();
			
            this.SendAPIRequest<BELResponse>(APIs.SCENARIO_SECRET, parameterJson);      
		}

		/// <summary>
		/// Album music, CG, secret and scenario data are stored only when API_INFO reports no
		/// error, but the outcome is passed to functionDel in either case.
		/// </summary>
		public override void UpdateLocalDataAndCallDelegateFunction(object obj)
		{

            BELResponse belResponse = obj as BELResponse;
            if (!belResponse.API_INFO.is_error)
            {
                // 如果解锁成功，则把数据写入相应的数据域
                PlayerDataSetter.SetPlayerAlbumMusicDictionary(belResponse.UPDATE_INFO.player_album_music_list);
                PlayerDataSetter.SetPlayerAlbumCGInfoDictionary(belResponse.UPDATE_INFO.player_album_cg_info_list);
				PlayerDataSetter.SetMCharacterSecretInfoDictionary(belResponse.UPDATE_INFO.m_character_secret_info_list);
				PlayerDataSetter.SetPlayerAlbumScenarioInfoDictionary(belResponse.UPDATE_INFO.player_album_scenario_info_list);
			}
            if (functionDel != null)
            {
                functionDel(!belResponse.API_INFO.is_error, obj);
            }
            
		}
	}
}
