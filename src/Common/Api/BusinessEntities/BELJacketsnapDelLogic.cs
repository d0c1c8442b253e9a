/*
 * Deletes the album jacket snapshot whose id is held in
 * PlayerJacketData.player_album_jacket_save_id. It then stores the album list from the reply and
 * calls functionDel, which must be assigned, with true.
 */
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;
namespace Game.Common.Api.BusinessEntities
{
    public class BELJacketsnapDelLogic : BELGeneralAPILogic
    {
        public BELJacketsnapDelLogic()
        {
        }

        public override void SendAPIRequest()
        {
            JsonData jd = new JsonData ();

			jd["id"] = PlayerJacketData.player_album_jacket_save_id;
			
			
            string parameterJson = jd.ToJson();
			
            this.SendAPIRequest<BELResponse>(APIs.JACKETSNAP_DEL, parameterJson);      
        }

        public override void UpdateLocalDataAndCallDelegateFunction(object obj)
        {
            PlayerDataSetter.SetPlayerAlbumJacketSaveDictionary((obj as BELResponse).UPDATE_INFO.player_album_jacket_save_list);
            functionDel(true,obj);  
        }
    }
}
