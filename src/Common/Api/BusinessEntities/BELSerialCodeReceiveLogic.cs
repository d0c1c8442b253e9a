/*
 * Redeems a serial code. When the server reports receive_status 1, the cached message box list and
 * count are replaced. The optional callback gets the success flag derived from is_error.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELSerialCodeReceiveLogic : BELGeneralAPILogic
	{
		/// <summary>
		/// Sent as given; no trimming or validation happens here.
		/// </summary>
		public string serialCode; 
		
		public BELSerialCodeReceiveLogic ()
			: base()
		{
		}

		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			requestJson["serial_code"] = serialCode;
			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.SERIAL_CODE_RECEIVE, json);
			
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			
			BELResponse belRes= ( obj as BELResponse);
				
				// Any other status, including errors, leaves the message box as it was.
				if(belRes.API_INFO.receive_status == 1)
				{
				  PlayerDataSetter.SetMessageBoxDictionary(belRes.UPDATE_INFO.message_box_list);
				  PlayerDataSetter.SetMessageBoxCount(belRes.UPDATE_INFO.message_box_count);

				}
				
				if(functionDel != null)
				{
					functionDel (!belRes.API_INFO.is_error, obj);
				}      
   
        }
	}
}
