/*
 * Defines the data shapes of a player sign-in reply. The reply is an envelope with three sections:
 * API_INFO for a login bonus and maintenance notice, UPDATE_INFO for the player's full state, and
 * SYSTEM_INFO for the token, server time and tuning parameters. Almost every member is a public
 * field with no logic, so the types act as plain containers that the rest of the client reads.
 * Many record types inherit only an integer id from PlayerResponse, and BELResponse reuses
 * UpdateInfoData and SystemInfoData, so a change here alters both replies. PlayerLoginInfo is the
 * exception: it derives current AP from the stored value plus elapsed minutes, capped at 100.
 */
using System.Collections.Generic;
using Game.Common.Api.Model;

namespace Game.Api.Model.PlayerSignIn
{
    /// <summary>
    /// Inherits code, reason and is_error from Response, so the status fields sit beside these
    /// three sections in one object.
    /// </summary>
    public class PlayerSignInResponse : Game.Common.Api.Model.Response
    {
        public APIInfoData API_INFO;
        public UpdateInfoData UPDATE_INFO;
        public SystemInfoData SYSTEM_INFO;
    }

    /// <summary>
    ///   API_INFO
    /// </summary>
    public class APIInfoData
    {
        /// <summary>
        /// Both entries are single objects, not lists, so the section carries at most one login
        /// bonus and one maintenance notice.
        /// </summary>
        public LoginBonus login_bonus;
        public MaintenanceInfo maintenance_info;
    }

    /// <summary>
    ///   UPDATE_INFO
    /// </summary>
    public class UpdateInfoData
    {
        /// <summary>
        /// Player carries profile and currency values plus the nested PlayerLoginInfo, whose GetAp
        /// computes current AP.
        /// </summary>
        public Player player;
        public List<MessageBox> message_box_list;
        public List<Information> information_list;
        public List<PlayerItem> player_item_list;
        public List<PlayerCharacterGroup> player_character_group_list;
        public List<PlayerAlbumMusic> player_album_music_list;
        public List<PlayerAlbumCGInfo> player_album_cg_info_list;
        public List<PlayerEnding> player_ending_list;
        public CurrentPlayerCharacterGroupProgress current_player_character_group_progress;
        public List<PlayerAlbumScenarioInfo> player_album_scenario_info_list;
        public List<PlayerSave> player_save_list;
        public PlayerJacketLimit player_jacket_limit;
        public PlayerLoginBonusInfo player_login_bonus_info;
        public List<PlayerAlbumJacketSave> player_album_jacket_save_list;
        public List<GuestPlayer> guest_player_list;
        public List<PlayerGachaHistoryInfo> player_gacha_history_list;
        public List<GachaInfo> gacha_list;
        /// <summary>
        /// Page counts are held as separate integers from the ranking lists further down, so they
        /// are not derived from any list's Count.
        /// </summary>
        public int current_month_ranking_page;
        public int total_ranking_page;
        public int vote_ranking_total_page;
        public int message_box_count;
        public VoteRankingInfo vote_ranking_info;
        public CurrentGroupRankingInfo current_group_ranking_info;
        public OneselfVoteRankingInfo oneself_vote_ranking_info;
        public List<RankingList> current_month_ranking_list;
        public List<RankingList> total_ranking_list;
        public List<EntryPlayer> entry_player_list;
        public List<VoteRanking> vote_ranking_list;
        /// <summary>
        /// Unlike most list items here, MCharacterSecretInfo does not inherit PlayerResponse and
        /// carries its own scenario file path and file name.
        /// </summary>
        public List<MCharacterSecretInfo> m_character_secret_info_list;

        /// <summary>
        /// EventGuestPlayer and EventRankingInfo, used just below, are declared in
        /// Game.Common.Api.Model next to BELResponse, which is why that namespace is imported at
        /// the top.
        /// </summary>
        public List<EventCharacter> event_character_list;
        public CurrentEventCharacterProgress current_event_character_progress;

        public List<EventGuestPlayer> event_guest_player_list;
        public OneselfEventRankingInfo oneself_event_ranking_info;
        public int event_ranking_total_page;
        public List<EventRankingInfo> event_ranking_list;
    }

    /// <summary>
    /// Event counterpart of CurrentPlayerCharacterGroupProgress; event_status, event_ending_type
    /// and chapter_status are plain integer codes with no enum to constrain them.
    /// </summary>
    public class CurrentEventCharacterProgress
    {
        public int m_event_character_id;
        public int m_event_chapter_id;
        public int m_event_chapter_index;
        public int m_scenario_id;
        public int m_check_point_id;
        public int event_status;
        public int event_ending_type;
        public int chapter_status;
    }
    /// <summary>
    /// Inherits id from PlayerResponse. It keeps separate material ids for body, face, making,
    /// background, logo and effect, and has_finished and is_current are integer flags rather than
    /// bools.
    /// </summary>
    public class EventCharacter : PlayerResponse
    {
        public int m_event_character_id;
        public int live_num;
        public int successed_live_num;
        public int successive_live_num;
        public int body_m_jacket_material_id;
        public int face_m_jacket_material_id;
        public int making_m_jacket_material_id;
        public int background_m_jacket_material_id;
        public int logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;
        /// <summary>
        /// Like every time field in this file, fever_end_at is an int, so timestamps are whole
        /// numbers in whatever unit the reply uses.
        /// </summary>
        public int fever_end_at;
        public int has_finished;
        public int is_current;
        public int point;
        public int jacket_point;
    }

    /// <summary>
    /// A single object rather than a list, so UPDATE_INFO holds only one group's story progress at
    /// a time.
    /// </summary>
    public class CurrentPlayerCharacterGroupProgress
    {
        public int m_chapter_id;
        public int m_scenario_id;
        public int chapter_status;
        public int m_check_point_id;
        public int m_ending_id;
        public int m_chapter_group_id;
    }

    /// <summary>
    /// EntryPlayer, OneselfVoteRankingInfo, PlayerAlbumJacketSave and VoteRanking repeat the same
    /// material id set: body, face and making for two characters, plus shared background, logo and
    /// effect. Keeping these shapes aligned means editing each class.
    /// </summary>
    public class EntryPlayer
    {
        public int player_id;
        public string player_name;
        public int m_character_group_id;
        public int character_1_body_m_jacket_material_id;
        public int character_2_body_m_jacket_material_id;
        public int character_1_face_m_jacket_material_id;
        public int character_2_face_m_jacket_material_id;
        public int character_1_making_m_jacket_material_id;
        public int character_2_making_m_jacket_material_id;
        public int left_m_character_id;
        public int before_m_character_id;
        public int background_m_jacket_material_id;
        public int logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;
    }

    /// <summary>
    /// Prices, times and free_gacha are all ints. GachaInfo does not inherit PlayerResponse, so it
    /// declares its own id.
    /// </summary>
    public class GachaInfo
    {
        public int price;
        public int effect_key;
        public int start_time;
        public int gacha_order;
        public string name;
        public string description;
        public string image_resource_name;
        public int end_time;
        public string url;
        public int id;
        public int gacha_scenario_count;
        public int free_gacha;
    }

    /// <summary>
    /// Nests a PlayerCharacter list, the same element type that PlayerCharacterGroup and
    /// RankingList use, so a change to PlayerCharacter reaches all three.
    /// </summary>
    public class GuestPlayer
    {
        public int player_id;
        public string player_name;
        public int m_character_group_id;
        public int left_m_character_id;
        public int before_m_character_id;
        public int background_m_jacket_material_id;
        public int logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;
        public int jacket_point;
        public List<PlayerCharacter> player_character_list;
    }

    /// <summary>
    /// is_external_links, is_display_popup and is_review are integer flags, not bools, so callers
    /// compare them against numbers.
    /// </summary>
    public class Information : PlayerResponse
    {
        public string title;
        public string url;
        public int start_at;
        public int end_at;
        public int information_type;
        public string image_resource_name;
        public int relation_data_id;
        public int is_external_links;
        public int is_display_popup;
        public int is_review;
        public int order_no;
    }

    public class LoginBonus
    {
        public int m_reward_id;
        public string reward_title;
        public int reward_level;
        public int reward_num;
        public int login_num;
        public string name;
        public string description;
        public string image_resource_name;
    }

    public class MCharacterSecretInfo
    {
        public int m_character_id;
        public int m_character_secret_id;
        public int secret_index;
        public int fan_num;
        public int favor_point;
        public int m_jacket_material_id;
        public int m_scenario_id;
        public string image_resource_name;
        public string title;
        public string description;
        public int has_read;
        public string utage_file_path;
        public string utage_file_name;
        public int scenario_type;
    }

    /// <summary>
    /// Uppercase settings delivered in SYSTEM_INFO.m_parameter. REVIEW_URL and REVIEW_URL2 are the
    /// only strings; every other field is an int.
    /// </summary>
    public class MParameter
    {
        public int INFORMATION_GET_COUNT;
        public int MAX_AP_VALUE;
        public int DEFAULT_TICKET_NUM;
        public int MAX_FAVOR_POINT;
        public int DEFAULT_MATERIAL_LIMIT_NUM;
        public int DEFAULT_JACKET_SAVE_LIMIT_NUM;
        public int MAX_MATERIAL_LIMIT_NUM;
        public int MAX_JACKET_SAVE_LIMIT_NUM;
        public int CURRENT_GROUP_ID_FOR_CHARGE;
        public int MAX_CHARACTER_GROUP_NUM;
        public string REVIEW_URL;
        public string REVIEW_URL2;
        public int SHOWCODE;
    }

    /// <summary>
    /// The same type is reused as BELAPIInfo.maintenance_info, so a change here affects both
    /// replies.
    /// </summary>
    public class MaintenanceInfo
    {
        public string title;
        public string description;
        public int start_at;
        public int end_at;
    }

    /// <summary>
    /// Inherits id from PlayerResponse; m_reward_id, name, image_resource_name and num describe one
    /// attached reward per entry.
    /// </summary>
    public class MessageBox : PlayerResponse
    {
        public string title;
        public string body;
        public int created_at;
        public int end_at;
        public int m_reward_id;
        public string image_resource_name;
        public string name;
        public int num;
    }

    /// <summary>
    /// Rank and point total for the player alone, kept apart from the event_ranking_list entries.
    /// </summary>
    public class OneselfEventRankingInfo
    {
        public int rank;
        public int total_point;
    }

    /// <summary>
    /// Vote rank for the player alone. It also carries the full material id set of the ranked
    /// entry, matching VoteRanking minus player and save fields.
    /// </summary>
    public class OneselfVoteRankingInfo
    {
        public int rank;
        public int vote_num;
        public int m_character_group_id;
        public int character_1_body_m_jacket_material_id;
        public int character_2_body_m_jacket_material_id;
        public int character_1_face_m_jacket_material_id;
        public int character_2_face_m_jacket_material_id;
        public int character_1_making_m_jacket_material_id;
        public int character_2_making_m_jacket_material_id;
        public int left_m_character_id;
        public int before_m_character_id;
        public int background_m_jacket_material_id;
        public int logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;
    }

    /// <summary>
    /// Top-level player record. free_coin, coin and money are separate integer balances, and
    /// player_login_info nests the AP and ticket state.
    /// </summary>
    public class Player
    {
        public int id;
        public string first_name;
        public string last_name;
        public int free_coin;
        public int coin;
        public int money;
        public int age_range;
        public int platform;
        public int current_player_character_group_id;
        public string device_id;
        public int created_at;
        public int fever_end_at;
        public int migration_code;
        public int has_pw;
        public int debug_player;
        public PlayerLoginInfo player_login_info;
        public int timeDifference;
    }

    /// <summary>
    /// CG, music and scenario album records each inherit id and store a character id. The CG and
    /// scenario records also keep an int get_at time.
    /// </summary>
    public class PlayerAlbumCGInfo : PlayerResponse
    {
        public int m_character_id;
        public int m_cg_id;
        public int get_at;
    }

    public class PlayerAlbumJacketSave : PlayerResponse
    {
        public int m_character_group_id;
        public int save_index;
        public int character_1_body_m_jacket_material_id;
        public int character_2_body_m_jacket_material_id;
        public int character_1_face_m_jacket_material_id;
        public int character_2_face_m_jacket_material_id;
        public int character_1_making_m_jacket_material_id;
        public int character_2_making_m_jacket_material_id;
        public int left_m_character_id;
        public int before_m_character_id;
        public int background_m_jacket_material_id;
        public int logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;
    }

    public class PlayerAlbumMusic : PlayerResponse
    {
        public int m_character_id;
        public int m_album_music_id;
    }

    public class PlayerAlbumScenarioInfo : PlayerResponse
    {
        public int m_character_id;
        public int m_album_scenario_id;
        public int m_album_scenario_detail_id;
        public int get_at;
    }

    /// <summary>
    /// Does not inherit PlayerResponse, so it declares id itself. It sits inside group, guest and
    /// ranking entries.
    /// </summary>
    public class PlayerCharacter
    {
        public int id;
        public int m_character_id;
        public int fan_num;
        public int favor_point;
        public int get_fan_from_live;
        public int got_favor_point;
        public int body_m_jacket_material_id;
        public int face_m_jacket_material_id;
        public int making_m_jacket_material_id;
        public int character_jacket_point;
    }

    /// <summary>
    /// Each group holds its own PlayerCharacter list. live_num, successed_live_num and
    /// successive_live_num are three independent counters that nothing here links.
    /// </summary>
    public class PlayerCharacterGroup : PlayerResponse
    {
        public int m_character_group_id;
        public int live_num;
        public int successed_live_num;
        public int successive_live_num;
        public int left_m_character_id;
        public int before_m_character_id;
        public int background_m_jacket_material_id;
        public int logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;
        public int jacket_point;
        public List<PlayerCharacter> player_character_list;
    }

    public class PlayerEnding : PlayerResponse
    {
        public int m_character_id;
        public int m_ending_id;
        public int player_character_group_id;
        public int get_at;
    }

    public class PlayerGachaHistoryInfo
    {
        public int id;
        public int m_jacket_material_id;
    }

    public class PlayerItem : PlayerResponse
    {
        public int item_type;
        public int m_item_id;
        public int m_jacket_material_id;
        public int num;
        public int created_at;
    }

    /// <summary>
    /// Current storage limits; MParameter carries the matching DEFAULT_ and MAX_ values beside
    /// them.
    /// </summary>
    public class PlayerJacketLimit
    {
        public int jacket_material_limit_num;
        public int jacket_save_limit_num;
    }

    public class PlayerLoginBonusInfo
    {
        public int m_login_bonus_id;
        public int month_logined_times;
        public int last_logined_at;
    }

    /// <summary>
    /// Holds AP and ticket state. ap is the value as of last_use_ap_at, and GetAp adds the time
    /// elapsed since then.
    /// </summary>
    public class PlayerLoginInfo
    {
        public int ap;
        public int last_use_ap_at;
        /// <summary>
        /// Static, so one value is shared by every PlayerLoginInfo instance. It is the reference
        /// time GetAp uses when IsUseServerTime is false.
        /// </summary>
        public static int local_last_use_ap_at;
        public int ticket_num;
        public int free_ticket_num;
        public int last_get_ticket_at;
        public int last_login_at;

        /// <summary>
        /// Static switch, true by default, that picks GetAp's clock: either the server timestamp
        /// with last_use_ap_at, or local time with local_last_use_ap_at.
        /// </summary>
        public static bool IsUseServerTime = true;

        /// <summary>
        /// Adds the minute interval that DateTimeUtil.GetMinuteInterval returns between now and the
        /// last-use time to the stored ap, one point per minute, then caps the sum at 100. For
        /// example, ap 40 with an interval of 25 gives 65, while ap 90 with an interval of 30 gives
        /// 120 and is cut to 100.
        /// </summary>
        public int GetAp()
        {
            int ap;
            if (IsUseServerTime)
            {
                ap = this.ap + Util.DateTimeUtil.GetMinuteInterval(Util.DateTimeUtil.GetServerTimeStamp(), last_use_ap_at);
            }
            else
            {
                ap = this.ap + Util.DateTimeUtil.GetMinuteInterval(Util.DateTimeUtil.GetCurrentLocalTimeStamp(), local_last_use_ap_at);
            }
            if (ap > 100)
            {
                return 100;
            }
            else
            {
                return ap;
            }

        }

        /// <summary>
        /// Returns how far AP is below the cap: a GetAp of 65 gives 35. Because GetAp never exceeds
        /// 100, this value never drops below 0.
        /// </summary>
        public int GetSliderAp()
        {
            return 100 - GetAp();
        }
    }

    /// <summary>
    /// py_money is a double while coin and py_create_time are ints. A list of these arrives in
    /// BELAPIInfo.player_purchase_info.
    /// </summary>
    public class PlayerPurchaseInfo
    {
        public double py_money;
        public int coin;
        public int py_create_time;
    }

    /// <summary>
    /// Base for many record types in this file and in MessageBox, EventCharacter and similar
    /// entries, supplying only the shared int id.
    /// </summary>
    public class PlayerResponse
    {
        public int id;
    }

    /// <summary>
    /// save_index also appears on PlayerAlbumJacketSave and VoteRanking as a plain int.
    /// </summary>
    public class PlayerSave : PlayerResponse
    {
        public int player_character_group_id;
        public int save_index;
        public int m_chapter_group_id;
        public int chapter_group_index;
        public int m_ending_id;
    }

    /// <summary>
    /// Carries both player_id and its own id, plus a nested PlayerCharacter list, and is used for
    /// both the monthly and total ranking lists.
    /// </summary>
    public class RankingList
    {
        public int rank;
        public int month_fan_num;
        public int total_fan_num;
        public int player_id;
        public string player_name;
        public int id;
        public int m_character_group_id;
        public int live_num;
        public int successed_live_num;
        public int successive_live_num;
        public int before_m_character_id;
        public int left_m_character_id;
        public int background_m_jacket_material_id;
        public int logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;
        public int jacket_point;
        public List<PlayerCharacter> player_character_list;
    }

    /// <summary>
    /// access_token and current_time arrive here, and m_parameter nests the MParameter settings.
    /// BELResponse reuses this same type.
    /// </summary>
    public class SystemInfoData
    {
        public int system_code;
        public string access_token;
        public int current_time;
        public int webpage_display_time;
        public MParameter m_parameter;
    }

    public class VoteRanking
    {
        public int rank;
        public int vote_num;
        public int player_id;
        public string player_name;
        public int m_character_group_id;
        public int save_index;
        public int character_1_body_m_jacket_material_id;
        public int character_2_body_m_jacket_material_id;
        public int character_1_face_m_jacket_material_id;
        public int character_2_face_m_jacket_material_id;
        public int character_1_making_m_jacket_material_id;
        public int character_2_making_m_jacket_material_id;
        public int left_m_character_id;
        public int before_m_character_id;
        public int background_m_jacket_material_id;
        public int logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;
    }

    /// <summary>
    /// Holds two separate windows, start_at/end_at and vote_start_at/vote_end_at; is_entry is an
    /// integer flag.
    /// </summary>
    public class VoteRankingInfo
    {
        public int m_ranking_id;
        public int start_at;
        public int end_at;
        public int vote_start_at;
        public int vote_end_at;
        public int is_entry;
        public string reward_url;
        public string vote_description_url;
    }

    /// <summary>
    /// The player's own month and total fan counts with their ranks, as one object rather than a
    /// list.
    /// </summary>
    public class CurrentGroupRankingInfo
    {
        public int month_fan_num;
        public int month_rank;
        public int total_fan_num;
        public int total_rank;
    }
}
