/*
 * Requests the player's fans data. Nothing is cached locally, so the caller reads it from the
 * response passed to the callback.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELStatusGetFansLogic : BELGeneralAPILogic
	{
		public BELStatusGetFansLogic ()
			: base()
		{
		}

		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			// The request carries a single first_name key with an empty value.
			requestJson ["first_name"] = string.Empty;
			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.STATUS_GETFANS, json);
			
		}

		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse belRes= ( obj as BELResponse);
			functionDel ( ! belRes.API_INFO.is_error, obj);   
        }
	}
}
