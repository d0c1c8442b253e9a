/*
 * Defines a general reply envelope with the same shape as PlayerSignInResponse, but with API_INFO
 * typed as BELAPIInfo, a wide set of result fields. UPDATE_INFO and SYSTEM_INFO reuse the sign-in
 * types, so the same player state and system data can arrive in either reply. The smaller classes
 * are nested pieces of BELAPIInfo, plus event player and ranking records that UpdateInfoData in
 * the sign-in namespace refers to.
 */
using System.Collections.Generic;

namespace Game.Common.Api.Model
{
    public class BELResponse : Api.Model.Response
    {
        /// <summary>
        /// BELAPIInfo gathers fields for many different results in one type. Any field a reply
        /// leaves unset keeps its language default: null, 0 or false.
        /// </summary>
        public BELAPIInfo API_INFO;
        public Game.Api.Model.PlayerSignIn.UpdateInfoData UPDATE_INFO;
        public Game.Api.Model.PlayerSignIn.SystemInfoData SYSTEM_INFO;
    }
    public class BELAPIInfo
    {
        public int event_status;
        /// <summary>
        /// Flags are mixed: is_error, can_charge, is_win and is_scenario_end are bools, while
        /// is_new and receipt_status are ints, so each check must match the field's type.
        /// </summary>
        public bool is_error;
        public bool can_charge;
        public int receipt_status;
        public string device_id;
        public int value;
        public int ok_count;
        public int ng_count;
        public bool is_win;
        public int left_character_add_fan;
        public int right_character_add_fan;
        public int m_jacket_material_id;
        public int is_new;
        public bool is_scenario_end;
        /// <summary>
        /// Gacha and bonus scenarios each arrive as a file name, file path and scenario_type
        /// triple, the same trio CurrentScenarioInfo and MCharacterSecretInfo use.
        /// </summary>
        public string gacha_utage_file_name;
        public string gacha_utage_file_path;
        public int gacha_scenario_type;
        public string bonus_utage_file_name;
        public string bonus_utage_file_path;
        public int bonus_scenario_type;
        public double add_money;
        public int add_point;
        public bool is_last_chapter;
        public PopupMessage popup_message;
        public List<Result> result_list;
        public CurrentScenarioInfo current_scenario_info;
        public List<ScenarioChoice> scenario_choice_list;
        public ScenarioCheckPoint scenario_check_point;
        public ScenarioEventsCheckPoint event_scenario_check_point;
        /// <summary>
        /// Typed from the sign-in namespace, so changes to PlayerPurchaseInfo there alter this list
        /// too.
        /// </summary>
        public List<Game.Api.Model.PlayerSignIn.PlayerPurchaseInfo> player_purchase_info;
        public bool is_favor_up;
        public int get_money;
        public int reward_times_a_day;
        public bool is_first_fever;
        public int receive_status;
        public int tutorial_status;
        public int up_point;
        public Game.Api.Model.PlayerSignIn.MaintenanceInfo maintenance_info;
        public ChapterBonusItem chapter_bonus_item;
        /// <summary>
        /// This top-level flag exists alongside the per-item have_bonus_scenario on
        /// EventChapterBonusItem.
        /// </summary>
        public bool have_bonus_scenario;
        public List<EventChapterBonusItem> chapter_bonus_item_list;
    }

    public class PopupMessage
    {
        public string error_code;
        public string title;
        public string message;
    }

    /// <summary>
    /// Each result_list entry has its own is_error, so one reply can mix failed and successful
    /// entries.
    /// </summary>
    public class Result
    {
        public bool is_error;
        public int m_reward_id;
        public int player_message_box_id;
    }

    /// <summary>
    /// next_m_scenario_id is the same link ScenarioChoice carries per choice. is_last_scenario is
    /// an int here, while BELAPIInfo.is_last_chapter is a bool.
    /// </summary>
    public class CurrentScenarioInfo
    {
        public int m_scenario_id;
        public int m_chapter_group_id;
        public int m_chapter_id;
        public string utage_file_path;
        public string utage_file_name;
        public int m_scenario_choice_id;
        public int next_m_scenario_id;
        public int m_cg_id;
        public int scenario_type;
        public int m_album_scenario_detail_id;
        public int m_album_music_id;
        public int is_last_scenario;
    }

    public class ScenarioChoice
    {
        public int m_scenario_choice_detail_id;
        public string message;
        public int favor_point;
        public int next_m_scenario_id;
        public int m_character_id_favor_up;
    }

    /// <summary>
    /// Carries both m_check_point_id and m_event_check_point_id, and its key material list uses
    /// MCheckPointKeyMaterial.
    /// </summary>
    public class ScenarioCheckPoint
    {
        public int m_check_point_id;
        public int fan_num;
        public string description;
        public List<MCheckPointKeyMaterial> m_check_point_key_material_list;
        public int point;
        public int m_event_check_point_id;
    }

    /// <summary>
    /// The list keeps the field name m_check_point_key_material_list but holds
    /// MEventsCheckPointKeyMaterial, which has no up_favor_point.
    /// </summary>
    public class ScenarioEventsCheckPoint
    {
        public int m_event_check_point_id;
        public int point;
        public string description;
        public List<MEventsCheckPointKeyMaterial> m_check_point_key_material_list;
    }

    public class MCheckPointKeyMaterial
    {
        public int m_check_point_key_material_id;
        public int m_jacket_material_id;
        public int up_favor_point;
        public int is_using;
    }

    public class MEventsCheckPointKeyMaterial
    {
        public int m_event_check_point_material_id;
        public int m_jacket_material_id;
        public int is_using;
    }

    public class ChapterBonusItem
    {
        public int m_reward_id;
        public string name;
        public string description;
        public string image_resource_name;
    }

    /// <summary>
    /// Same fields as ChapterBonusItem plus a per-item have_bonus_scenario flag.
    /// </summary>
    public class EventChapterBonusItem
    {
        public int m_reward_id;
        public string name;
        public string description;
        public string image_resource_name;
        public bool have_bonus_scenario;
    }

    /// <summary>
    /// Used by UpdateInfoData's event lists. Unlike the non-event records, these store a single set
    /// of body, face and making material ids.
    /// </summary>
    public class EventGuestPlayer
    {
        public int player_id;
        public string player_name;
        public int m_event_character_id;
        public int body_m_jacket_material_id;
        public int face_m_jacket_material_id;
        public int making_m_jacket_material_id;
        public int background_m_jacket_material_id;
        public int logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;
        public int point;
        public int jacket_point;
    }

    public class EventRankingInfo
    {
        public int rank;
        public int total_point;
        public int player_id;
        public string player_name;
        public int m_event_character_id;
        public int body_m_jacket_material_id;
        public int face_m_jacket_material_id;
        public int making_m_jacket_material_id;
        public int background_m_jacket_material_id;
        public int logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;
        public int point;
    }
}
