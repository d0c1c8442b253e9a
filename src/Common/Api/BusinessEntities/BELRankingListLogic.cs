/*
 * Loads ranking data, optionally for a specific page. On success it stores the page counts and
 * replaces the monthly, total, group and vote ranking data in the local store, then calls back.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELRankingListLogic : BELGeneralAPILogic
	{

		/// <summary>
		/// mode and pageNo work as a pair; both must be non-zero for either to be sent.
		/// </summary>
		public int mode;
		public int pageNo;

		public BELRankingListLogic ()
			: base()
		{
		}
		
		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			// Example: mode 1 with pageNo 3 sends both fields, while mode 1 with pageNo 0 sends
			// only the placeholder, the same as a parameterless request.
			if(mode != 0 && pageNo != 0)
			{
				requestJson["mode"] = mode;
				requestJson["pageNo"] = pageNo;
			}
			else
			{
				requestJson[string.Empty] = (string.Empty);
			}
			// Set on this instance before the inherited send runs.
			longLoading = true;

			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.RANKING_RANKINGLIST, json);
			
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse belRes= ( obj as BELResponse);
			if(! belRes.API_INFO.is_error)
			{
				// A zero page count leaves the stored one unchanged, so a response without paging
				// info keeps the earlier totals.
				if(belRes.UPDATE_INFO.current_month_ranking_page != 0)
				{
					PlayerDataSetter.SetCurrentMonthRankingPage( belRes.UPDATE_INFO.current_month_ranking_page);
				}
				if(belRes.UPDATE_INFO.total_ranking_page != 0)
				{
					PlayerDataSetter.SetTotalRankingPage( belRes.UPDATE_INFO.total_ranking_page);
				}
				
				// These lists are replaced on every successful response, even when the response
				// omits them.
				PlayerDataSetter.SetCurrentMonthRankingDictionary(belRes.UPDATE_INFO.current_month_ranking_list);
				PlayerDataSetter.SetTotalRankingDictionary(belRes.UPDATE_INFO.total_ranking_list);
				PlayerDataSetter.SetCurrentGroupRankingInfo(belRes.UPDATE_INFO.current_group_ranking_info);
				PlayerDataSetter.SetVoteRankingDictionary(belRes.UPDATE_INFO.vote_ranking_list);
				PlayerDataSetter.SetVoteRankingInfo(belRes.UPDATE_INFO.vote_ranking_info);
			}
			if(functionDel != null)
			{
				functionDel ( ! belRes.API_INFO.is_error, obj);
			}
		}
	}
}
