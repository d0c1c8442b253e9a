//通常友人

using LitJson;


using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.GlobalData;


namespace Game.Common.Api.BusinessEntities
{
	public class BELGuestPlayerListLogic : BELGeneralAPILogic {

		public BELGuestPlayerListLogic()
        {
            
        }

		public override void SendAPIRequest ()
		{
			JsonData data = new JsonData ();
			data[string.Empty] = string.Empty;

			string parameterJson = data.ToJson();
			
			// Forces the long loading indicator for this call, which overrides shortLoading.
			longLoading = true;
			this.SendAPIRequest<BELResponse> (APIs.GUEST_PLAYER_FETCH, parameterJson);
		}

		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse belResponse=obj as BELResponse;
			PlayerDataSetter.SetGuestPlayerDictionary(belResponse.UPDATE_INFO.guest_player_list);

			// The guest count is 0 when the list is missing. The list of guests already challenged
			// is cleared on every refresh.
			PlayerSenceData.totalNum = belResponse.UPDATE_INFO.guest_player_list == null ? 0 : belResponse.UPDATE_INFO.guest_player_list.Count;
			PlayerSenceData.hadPKGuestList.Clear ();
			if(functionDel!=null)
			{
				// Success is the inverse of the reply's is_error flag.
				functionDel(!belResponse.is_error,obj);
			}
		}
    }
}
