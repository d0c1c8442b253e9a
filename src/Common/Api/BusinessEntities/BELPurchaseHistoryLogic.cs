/*
 * Fetches purchase history with a parameterless request. Nothing is cached locally, so the caller
 * reads the history from the BELResponse passed to the callback.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELPurchaseHistoryLogic : BELGeneralAPILogic
	{
		public BELPurchaseHistoryLogic ()
			: base()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData requestJson = new JsonData ();
			// A placeholder entry gives the empty request an object shape.
			requestJson [string.Empty] = (string.Empty);
			string json = requestJson.ToJson ();
			this.SendAPIRequest<BELResponse> (APIs.PURCHASE_HISTORY_GET, json);
		}

		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse belRes = (obj as BELResponse);
			if (functionDel != null) {
				functionDel (!belRes.API_INFO.is_error, obj);
			}
		}
	}
}
