/*
 * Collects the game's fixed values: app version, resource folder paths, master table names,
 * storage keys, input length limits, default volumes and the asset download URL. Most are const
 * and are compiled into callers. The static fields are set once when the class is first used, and
 * several of them are not readonly, so other code can change them at runtime.
 */
using UnityEngine;
using Game.Common.Net;
using Game.Api.Model.PlayerSignIn;

namespace Game.Common.ConstDef
{
    /// <summary>
    /// ゲームの定数クラス
    /// </summary>
    public class Constants
    {
        // 今期状のクライアントバージョン
        public const string AppVersion = "1.0.5";

        // 端末空き容量チェック対象ファイルサイズ
        public const long DiscFreeCheckSize = 500L * 1024 * 1024;

        //CharacterView画像表示変数
        public const string BADGE_IMAGE = "_badge";
        public const string SPECIAL_IMAGE = "_special";
        public const string USING_IMAGE = "_using";

        /// <summary>
        /// CHARA_COMMONT_IMAGE_PATH, ALBUM_IMAGE_PATH and LONG_LOADING_PATH end with a slash, so a
        /// resource name can be appended directly, e.g. ALBUM_IMAGE_PATH + name.
        /// </summary>
        public const string CHARA_COMMONT_IMAGE_PATH = "Game/Main/Jacket/Prefab/Image/";
        public const string ALBUM_IMAGE_PATH = "Game/Main/Album/Prefab/Image/";
        /// <summary>
        /// Has a {0} placeholder for string.Format: formatting with "3" gives
        /// "Game/Main/StoryPage/Prefab/Image/3_simpleName".
        /// </summary>
        public const string STORY_PAGE_PATH = "Game/Main/StoryPage/Prefab/Image/{0}_simpleName";
        public const string LONG_LOADING_PATH = "Game/Loading/Image/";

        public const string PLAYER_SINGIN_DATA = "player_signin_response";

        public const string LOCAL_CSV_ROOT_PATH = "masterCsv/";

        /// <summary>
        /// Master table names, all with the m_ prefix. The block also holds SOUND_ASSETBUNDLE and
        /// ITEMIMAGE_PATH, which are a bundle name and an image folder rather than m_ names.
        /// </summary>
        public const string CHARACTER = "m_character";
        public const string CHARACTER_GROUP = "m_character_group";
        public const string ERROR_MESSAGE = "m_error_messgae";
        public const string ITEM_SHOP = "m_item_shop";
        public const string ITEM = "m_item";
        public const string JACKET_MATERIAL_IMAGE = "m_jacket_material_image";
        public const string JACKET_MATERIAL_RARITY = "m_jacket_material_rarity";
        public const string JACKET_MATERIAL = "m_jacket_material";
        public const string MUSIC = "m_album_music";
        public const string PARAMETER = "m_parameter";
        public const string PLAYER_NAME = "m_player_name";
        public const string REWARD = "m_reward";
        public const string REWARD_DETAIL = "m_reward_detail";
        public const string REWARD_DECK = "m_reward_deck";
        public const string CHAPTER_GROUP = "m_chapter_group";
        public const string CHAPTER = "m_chapter";
        public const string CHECK_POINT_KEY_MATERIAL = "m_check_point_key_material";
        public const string CHECK_POINT = "m_check_point";
        public const string SCENARIO_CHOICE_DETAIL = "m_scenario_choice_detail";
        public const string SCENARIO_CHOICE = "m_scenario_choice";
        public const string SCENARIO = "m_scenario";
        public const string ALBUM_CHARACTER = "m_album_character";
        public const string ALBUM_SCENARIO_DETAIL = "m_album_scenario_detail";
        public const string ALBUM_SCENARIO = "m_album_scenario";
        public const string ALBUM_MUSIC_CHARACTER = "m_album_music_character";
        public const string CG_DETAIL = "m_cg_detail";
        public const string CG = "m_cg";
        public const string ENDING = "m_ending";
        public const string LOGIN_BONUS = "m_login_bonus";
        public const string LOGIN_BONUS_DETAIL = "m_login_bonus_detail";
        public const string PRODUCT = "m_product";
        public const string ITEMIMAGE_PATH = "Game/Main/Item/Prefab/Image/";
        public const string GACHA_DECK = "m_gacha_deck";
        public const string NG_WORD_CLIENT = "m_ng_word_client";
        public const string SOUND = "m_sound";
        public const string SOUND_ASSETBUNDLE = "sound";
        public const string ENDING_CONDITION = "m_ending_condition";
        public const string LOADING_DESCRIPTION = "m_loading_description";
        public const string LIVE_RESULT_DESCRIPTION = "m_live_result_description";
        public const string FACE_FAVOR = "m_face_favor";
        public const string EVENT = "m_event";
        public const string EVENT_CHECK_POINT = "m_event_check_point";
        public const string EVENT_CHECK_POINT_MATERIAL = "m_event_check_point_material";
        public const string EVENT_CHARACTER = "m_event_character";
        public const string EVENT_CHARACTER_ENTRY = "m_event_character_entry";
        public const string EVENT_CHAPTER = "m_event_chapter";

        public const string CG_PLAY_KEY = "cg_key";
        public const string CG_PLAY_VALUE = "saved";

        public const int NAME_MAX_LENGTH = 5;

        public const int PASSWORD_MIN_LENGTH = 6;
        public const int PASSWORD_MAX_LENGTH = 12;

        public const string NEWS_UPDATE_TIME = "news_update_time";
        public const string IS_NEWS_UPDATE = "is_news_update";
        public const string EVENT_MY_PAGE = "event_my_page_readed";

        public const string ENDING_CHAPTER = "m_ending_chapter";
        public const string EVENT_ENDING = "m_event_ending";

        public const string NEWS_WEB_VIEWS = "news_web_views";

        /// <summary>
        /// Prefix for per-item keys: "news_" + 12 gives "news_12".
        /// </summary>
        public const string NEWS_WEB_VIEWS_KEY_PREFIX = "news_";

        public const string NEWS_REVIEW_KEY = "news_review_";

        /// <summary>
        /// Both platforms map to the same "csv" value, so the platform does not change this name.
        /// </summary>
        public const string Csv_Android = "csv";
        public const string Csv_Iphone = "csv";


        public static bool isCode210 = false; // isCode210 -> 決済APIのレスポンスに200番台を返す

        /// <summary>
        /// Static readonly rather than const, so it is fixed after initialisation and is read at
        /// runtime instead of being compiled into callers.
        /// </summary>
        readonly public static bool read_local_csv = false;
        /// <summary>
        /// Static and not readonly, so any caller can replace the array or change its elements. The
        /// values 1, 2, 4 and 8 are distinct powers of two.
        /// </summary>
        public static int[] CHARACTERS = new int[] { 1, 2, 4, 8 };
        /// <summary>
        /// Separator array in the form string.Split takes; it splits on commas only.
        /// </summary>
        public static char[] SPLIT_SYM = new char[] { ',' };

        /// <summary>
        /// The platform name is hard-coded here, and VersionCheckDowndLoadUrl below appends
        /// "android/" itself, so changing platform alone leaves the download URL unchanged.
        /// </summary>
        public static string platform = "android";
        /// <summary>
        /// Built once during static initialisation: "/assetfiles/" is format argument 0 of
        /// ServiceConfig.BUSINESS_SERVER_STRING, and "android/" is appended. The field isn't
        /// readonly, so it can be reassigned later.
        /// </summary>
        public static string VersionCheckDowndLoadUrl = string.Format(ServiceConfig.BUSINESS_SERVER_STRING, "/assetfiles/") + "android/";

        /// <summary>
        /// Recomputed on every read, so it follows any reassignment of VersionCheckDowndLoadUrl: a
        /// base ending in "android/" yields ".../android/assetbundle/".
        /// </summary>
        public static string SERVER_PATH_URL
        {
            get { return VersionCheckDowndLoadUrl + "assetbundle/"; }
        }

        //BGM,SE,VOICEの音量のデフォルト値
        public static readonly int DEFAULT_BGM_VOLUME = 50;
        public static readonly int DEFAULT_SE_VOLUME = 70;
        public static readonly int DEFAULT_VOICE_VOLUME = 100;
        public static readonly float BGM_DENOMINATOR = 200f;

        public static readonly float SCENARIO_STARTBTN_WAITTIME = 0.7f;

        public static readonly int CREATE_DETAULT_ITEM_COUNT = 7;
    }
}
