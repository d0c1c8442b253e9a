/*
 * Sends the news review reward request for one entry through the inherited generic send, typed to
 * BELResponse, with infoId as the only field.
 */
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;

public class BELReviewRewardLogic : BELGeneralAPILogic
{
    public int infoId;

    public BELReviewRewardLogic() : base()
    {
    }

    public override void SendAPIRequest()
    {
        JsonData requestJson = new JsonData();
        // infoId goes out as a string, so 42 is sent as "42" rather than as a JSON number.
        requestJson["infoId"] = infoId.ToString();

        var json = requestJson.ToJson();

        this.SendAPIRequest<BELResponse>(APIs.NEWS_REVIEW_REWARD, json);
    }

    public override void UpdateLocalDataAndCallDelegateFunction(object obj)
    {

    }
}
