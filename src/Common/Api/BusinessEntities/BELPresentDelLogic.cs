/*
 * Deletes one present by id and replaces the cached message box list and count with the server's
 * versions.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;


namespace Game.Common.Api.BusinessEntities
{
	public	class BELPresentDelLogic : BELGeneralAPILogic
	{

		/// <summary>
		/// Defaults to empty; the caller sets the present id before sending.
		/// </summary>
		public string delID = string.Empty;

		public BELPresentDelLogic ()
			: base()
		{
		}

		public override void SendAPIRequest ()
		{

			JsonData requestJson = new JsonData ();
			requestJson ["id"] = delID;

			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.PRESENT_DEL, json);

		}

		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			
			BELResponse belRes= ( obj as BELResponse);
			// UPDATE_INFO is used without a null check, so the response must carry it even on
			// error.
			PlayerDataSetter.SetMessageBoxDictionary (belRes.UPDATE_INFO.message_box_list);
			PlayerDataSetter.SetMessageBoxCount(belRes.UPDATE_INFO.message_box_count);
			functionDel ( ! belRes.API_INFO.is_error, obj);
		}

	}
}
