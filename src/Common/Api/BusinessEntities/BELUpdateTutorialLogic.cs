/*
 * Sends the player's tutorial status and ending-clear flag to the tutorial update endpoint. It
 * then stores the returned message box list and count locally and calls the callback with a
 * success flag taken from the response's error flag.
 */
using System;
using UnityEngine;
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;

namespace Game.Common.Api.BusinessEntities
{
    public class BELUpdateTutorialLogic : BELGeneralAPILogic
    {
        /// <summary>
        /// Set both fields before SendAPIRequest, which serializes them as tutorial_status and
        /// ending_clear.
        /// </summary>
        public int tutorialValue;
        public int endingClear;
        public BELUpdateTutorialLogic()
        {

        }
        public override void SendAPIRequest()
        {
            //リクエストパラメータ
            JsonData jsonApiParam = new JsonData();
            jsonApiParam["tutorial_status"] = this.tutorialValue;
            jsonApiParam["ending_clear"] = this.endingClear;
            string requestBodyJsonStr = jsonApiParam.ToJson();

            base.SendAPIRequest<BELResponse>(APIs.UPDATE_TUTORIAL, requestBodyJsonStr);
        }
        public override void UpdateLocalDataAndCallDelegateFunction(System.Object obj)
        {
            BELResponse bELResponse = obj as BELResponse;
            // The message box list is stored before the error flag is consulted, so it is written
            // even when the API reports an error.
            PlayerDataSetter.SetMessageBoxDictionary(bELResponse.UPDATE_INFO.message_box_list);
            // A zero count is never written, so a zero from the server keeps the previously stored
            // count.
            if(bELResponse.UPDATE_INFO.message_box_count != 0){
                PlayerDataSetter.SetMessageBoxCount(bELResponse.UPDATE_INFO.message_box_count);
            }
            if (functionDel != null)
            {
                functionDel(!bELResponse.API_INFO.is_error, obj);
            }
        }

    }
}
