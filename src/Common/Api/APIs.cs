/*
 * Central table of server endpoint paths and response status strings for the API logic classes.
 * Each business-entity class picks one path here and passes it with a JSON body to SendAPIRequest,
 * as BELAddSpaceLogic does with ADD_SPACE and BELAgeCheckLogic does with AGE_CHECK. The paths are
 * relative, so the host has to come from the sending code. The fields are static but not const or
 * readonly, so any code can reassign them at runtime.
 */
using System;

namespace Game.Common.Api
{
    public class APIs
    {
        /// <summary>
        /// Most paths follow the /api/area/action pattern, with the area naming the server feature.
        /// </summary>
        public static string PLAYER_SIGNIN = "/api/player/signin";
        public static string AUTH_REGISTER = "/api/player/signup";
        public static string ADD_SPACE = "/api/player/add_space";
        /// <summary>
        /// This is the same path as JACKET_EDIT below, so either name reaches the same endpoint.
        /// </summary>
        public static string JACKET_SAVE = "/api/jacket/edit";

        /// <summary>
        /// 出售素材
        /// </summary>
        public static string JACKET_SELL = "/api/jacketmaterial/sell";
        public static string JACKETSNAP_ADD = "/api/jacketsnap/add";
        public static string JACKETSNAP_DEL = "/api/jacketsnap/del";
        public static string MAIL_RECEIVE = "/api/mail/receive";
        public static string PRESENT_DEL = "/api/present/del";
        public static string RECOVER = "/api/player/recover";
        public static string JACKET_EDIT = "/api/jacket/edit";
        public static string SCENARIO_START = "/api/scenario/start";
        public static string SCENARIO_END = "/api/scenario/end";
        public static string SCENARIO_ENDING_START = "/api/scenario/ending_start";
        public static string SCENARIO_ENDING_END = "/api/scenario/ending_end";
        public static string SCENARIO_CHOICE = "/api/scenario/choice";
        public static string SCENARIO_CHECKPOINT = "/api/scenario/checkpoint";
        public static string SCENARIO_RESET = "/api/scenario/reset_progress";
        public static string SCENARIO_SECRET = "/api/scenario/secret";
        public static string SCENARIO_EVENTS_START = "/api/scenario/event_start";  
        public static string SCENARIO_EVENTS_END = "/api/scenario/event_end";    
        public static string SCENARIO_EVENTS_CHECKPOINT = "/api/scenario/event_checkpoint";
        public static string CHARACTER_GROUP_SPACE_ADD = "/api/charactergroup/add_apace";
        public static string CHARACTER_GROUP_CREATE = "/api/charactergroup/create";
        public static string CHARACTER_GROUP_SWITCH = "/api/charactergroup/switch";

        public static string AGE_CHECK = "/api/charge/age";
        public static string CHECK_CHARGE_LIMIT = "/api/charge/limit";

        public static string DEVICE_MIGRATION = "/api/player/migration";
        public static string DEVICE_PASSWD_UPDATE = "/api/player/updatepw";

        public static string PURCHASE_HISTORY_GET = "/api/charge/history";

        public static string GUEST_PLAYER_FETCH = "/api/live/guest_list";
        public static string LIVE_PK = "/api/live/pk";

        /// <summary>
        /// Unlike most entries, this path and KPI_API sit under /common/api rather than /api.
        /// </summary>
        public static string CHARGE_VERIFY = "/common/api/charge/verify";
        public static string SHOP_BUY_ITEM = "/api/charge/buy_item";

        public static string STATUS_CHANGENAME = "/api/player/updatename";
        public static string GACHA_LIST_GET = "/api/gacha/list";
        public static string GACHA_PAY = "/api/gacha/pay";
        public static string PLAYER_ADD_FAVOR = "/api/player/add_favor";
        public static string RANKING_RANKINGLIST = "/api/rank/list";
        public static string KPI_API = "/common/api/kpi";
        public static string RANKING_VOTELIST = "/api/rank/vote_list";
        public static string RANKING_DO_VOTE = "/api/rank/do_vote";
        public static string RANKING_VOTE_ENTRY = "/api/ranking/entry";
        public static string SERIAL_CODE_RECEIVE = "/api/serial_code/receive";
        public static string STATUS_GETFANS = "/api/status/fans";
        /// <summary>
        /// The event variants of jacket edit, live guest list and pk sit beside their regular paths
        /// and use event_ prefixed actions.
        /// </summary>
        public static string EVENT_JACKET_EDIT = "/api/jacket/event_edit";
        public static string EVENT_ENTRY = "/api/event/entry";
        public static string EVENT_INFO = "/api/event/info";
        public static string EVENT_LIVE_GUEST = "/api/live/event_guest_list";
        public static string EVENT_LIVE_PK = "/api/live/event_pk";
        public static string EVENT_RANKING = "/api/rank/event";
        public static string UPDATE_TUTORIAL = "/api/player/update_tutorial";
        public static string UPDATE_SYSTEM_INFO = "/api/player/systeminfo";

        /// <summary> 查看活动报酬 </summary>
        public static string NEWS_REVIEW_REWARD = "/api/player/review_reward";
        /// <summary>
        /// These are plain status values; HttpResponseHandler carries a status string alongside the
        /// response object.
        /// </summary>
        public static string OK = "ok";
        public static string ERROR = "error";
        /// <summary>
        /// Object here is System.Object because of the using System directive, so handlers receive
        /// the untyped response and must cast it themselves.
        /// </summary>
        public delegate void HttpResponseHandler(Object obj, string status);
    }
}
