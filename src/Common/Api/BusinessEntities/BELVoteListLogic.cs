/*
 * Fetches the vote ranking list, optionally for one page. On success it stores the total page
 * count, the player's own ranking info, the entry players, the ranking list and the ranking info
 * in local player data. The callback runs in either case and receives true only when the response
 * carries no API error.
 */
using System;
using UnityEngine;
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;

namespace Game.Common.Api.BusinessEntities
{
    public class BELVoteListLogic : BELGeneralAPILogic
    {
        public int pageNo;
        /// <summary>
        /// Defaults to 3, the only mode for which paging parameters are sent.
        /// </summary>
        public int mode = 3;
        public BELVoteListLogic()
        {

        }
        public override void SendAPIRequest()
        {
            //リクエストパラメータ
            JsonData jsonApiParam = new JsonData();
            // Example: mode 3 with pageNo 2 sends {"mode":3,"pageNo":2}. A pageNo of 0, or any
            // other mode, sends only the placeholder entry instead.
            if(3 == mode && 0 != pageNo){
                jsonApiParam["mode"] = this.mode;
                jsonApiParam["pageNo"] = this.pageNo;
            }else{
                jsonApiParam[""] = "";
            }
            string requestBodyJsonStr = jsonApiParam.ToJson();
            base.SendAPIRequest<BELResponse>(APIs.RANKING_VOTELIST, requestBodyJsonStr);
        }
        public override void UpdateLocalDataAndCallDelegateFunction(System.Object obj)
        {
            BELResponse bELResponse = obj as BELResponse;
            // On an API error none of the cached vote data is replaced, so the previously stored
            // values remain.
            if (!bELResponse.API_INFO.is_error)
            {
                PlayerDataSetter.SetVoteRankingTotalPage(bELResponse.UPDATE_INFO.vote_ranking_total_page);
                PlayerDataSetter.SetOneSelfVoteRankingInfo(bELResponse.UPDATE_INFO.oneself_vote_ranking_info);
                PlayerDataSetter.SetEntryPlayerDictionary(bELResponse.UPDATE_INFO.entry_player_list);
                PlayerDataSetter.SetVoteRankingDictionary(bELResponse.UPDATE_INFO.vote_ranking_list);
                PlayerDataSetter.SetVoteRankingInfo(bELResponse.UPDATE_INFO.vote_ranking_info);
            }
            if (functionDel != null)
            {
                functionDel(!bELResponse.API_INFO.is_error, obj);
            }
        }


    }
}
