/*
 * Casts a ranking vote for a player, and on success stores the returned player record before
 * calling back with the inverse of the server error flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Data;

namespace Game.Common.Api.BusinessEntities
{
	public class BELDoVoteLogic:BELGeneralAPILogic
	{
		
		public int rankingid;
		
		public int playerid;

		
		public BELDoVoteLogic()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData jd=new JsonData();
			// The ranking id and the voted-for player id are sent under the server's key names,
			// which differ from the field names.
			jd["m_ranking_id"]=rankingid;
			jd["vote_player_id"]=playerid;
			string request=jd.ToJson();
            SendAPIRequest<BELResponse> (APIs.RANKING_DO_VOTE,request);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
            if (!response.API_INFO.is_error)
            {
                // Only an error-free response updates the local player.
                PlayerDataSetter.SetPlayer(response.UPDATE_INFO.player);
            }
            if (functionDel != null)
            {
                functionDel (!response.API_INFO.is_error,obj);
            }
		}
	}
	
}
