/*
 * Renames the player by sending first and last name as separate fields. The callback receives the
 * success flag from API_INFO.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELStatusChangeNameLogic : BELGeneralAPILogic
	{
		/// <summary>
		/// Both names are sent unchanged; setting them before SendAPIRequest is the caller's job.
		/// </summary>
		public string firstName;
		public string lastName;
		
		public BELStatusChangeNameLogic ()
			: base()
		{
		}

		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			requestJson ["first_name"] = firstName;
			requestJson ["last_name"] = lastName;
			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.STATUS_CHANGENAME, json);
			
		}

		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse belRes= ( obj as BELResponse);
			// The player is only overwritten when the rename succeeded.
			if (!belRes.API_INFO.is_error)
				PlayerDataSetter.SetPlayer(belRes.UPDATE_INFO.player);
			// The callback is invoked without a null check, so functionDel must be set.
			functionDel ( ! belRes.API_INFO.is_error, obj);   
        }
	}
}
