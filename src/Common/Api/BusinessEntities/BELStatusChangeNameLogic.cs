using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELStatusChangeNameLogic : BELGeneralAPILogic
	{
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
			// The player is overwritten before the error flag is looked at, so a failed rename
			// still replaces local player data.
			PlayerDataSetter.SetPlayer((obj as BELResponse).UPDATE_INFO.player);
			BELResponse belRes= ( obj as BELResponse);
			// No null check on functionDel, so the caller must set it before the reply arrives.
			functionDel ( ! belRes.API_INFO.is_error, obj);   
        }
	}
}
