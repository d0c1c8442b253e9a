// Game-server stand-in: the reply builders. Field names and JSON types follow the client's reply models
// (BELResponse, PlayerSignInResponse and their member classes): ints as numbers, flags the client
// declares bool as true/false, lists as arrays, class-typed fields as objects or null.
using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    internal static partial class Replies
    {
        // MParameter's fields: all ints but the two review URLs.
        private static readonly string[] IntParameters =
        {
            "INFORMATION_GET_COUNT", "MAX_AP_VALUE", "DEFAULT_TICKET_NUM", "MAX_FAVOR_POINT",
            "DEFAULT_MATERIAL_LIMIT_NUM", "DEFAULT_JACKET_SAVE_LIMIT_NUM", "MAX_MATERIAL_LIMIT_NUM",
            "MAX_JACKET_SAVE_LIMIT_NUM", "CURRENT_GROUP_ID_FOR_CHARGE", "MAX_CHARACTER_GROUP_NUM", "SHOWCODE"
        };

        // Non-ASCII text (names) and base64 are written as they are, not as \u escapes.
        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>The success envelope: code null, API_INFO and UPDATE_INFO as given (empty objects if null).</summary>
        public static JsonObject Envelope(MasterTables master, JsonObject apiInfo = null, JsonObject updateInfo = null)
        {
            return new JsonObject
            {
                ["code"] = null,
                ["reason"] = null,
                ["is_error"] = false,
                ["API_INFO"] = apiInfo ?? new JsonObject(),
                ["UPDATE_INFO"] = updateInfo ?? new JsonObject(),
                ["SYSTEM_INFO"] = SystemInfo(master)
            };
        }

        /// <summary>That reply as a refusal the client's logic reads: API_INFO.is_error and the top-level is_error true, its data kept.</summary>
        public static JsonObject Refusal(JsonObject reply)
        {
            reply["API_INFO"]["is_error"] = true;
            reply["is_error"] = true;
            return reply;
        }

        /// <summary>An API-level error: code and reason set (the client then calls nobody back).</summary>
        public static JsonObject Error(MasterTables master, string code, string reason)
        {
            JsonObject reply = Envelope(master);
            reply["code"] = code;
            reply["reason"] = reason;
            reply["is_error"] = true;
            return reply;
        }

        public static JsonObject SystemInfo(MasterTables master)
        {
            JsonObject parameters = new JsonObject();
            foreach (string code in IntParameters)
            {
                parameters[code] = master.ParameterInt(code, 0);
            }
            parameters["REVIEW_URL"] = master.Parameter("REVIEW_URL") ?? string.Empty;
            parameters["REVIEW_URL2"] = master.Parameter("REVIEW_URL2") ?? string.Empty;
            return new JsonObject
            {
                ["system_code"] = 0,
                ["access_token"] = Guid.NewGuid().ToString("N"),
                ["current_time"] = PlayerStore.Now(),
                ["webpage_display_time"] = 0,
                ["m_parameter"] = parameters
            };
        }

        public static JsonObject MaintenanceInfo()
        {
            int now = PlayerStore.Now();
            return new JsonObject
            {
                ["title"] = "Maintenance",
                ["description"] = "The server is under maintenance. Please try again later.",
                ["start_at"] = now,
                ["end_at"] = now + 3600
            };
        }

        public static JsonObject Player(PlayerRecord p)
        {
            return new JsonObject
            {
                ["id"] = p.Id,
                ["first_name"] = p.FirstName,
                ["last_name"] = p.LastName,
                ["free_coin"] = p.FreeCoin,
                ["coin"] = p.Coin,
                ["money"] = p.Money,
                ["age_range"] = p.AgeRange,
                ["platform"] = 1,
                ["current_player_character_group_id"] = p.CurrentGroupId,
                ["device_id"] = p.DeviceId,
                ["created_at"] = p.CreatedAt,
                ["fever_end_at"] = 0,
                ["migration_code"] = p.MigrationCode,
                ["has_pw"] = p.Password == null ? 0 : 1,
                ["debug_player"] = 0,
                ["player_login_info"] = new JsonObject
                {
                    ["ap"] = p.Ap,
                    ["last_use_ap_at"] = p.LastUseApAt,
                    ["ticket_num"] = p.TicketNum,
                    ["free_ticket_num"] = p.FreeTicketNum,
                    ["last_get_ticket_at"] = p.LastGetTicketAt,
                    ["last_login_at"] = p.LastLoginAt
                },
                ["timeDifference"] = 0
            };
        }

        /// <summary>The whole sign-in reply: the player's record, every list present (empty where nothing).</summary>
        public static JsonObject SignIn(MasterTables master, PlayerRecord p)
        {
            JsonArray groups = new JsonArray();
            foreach (GroupRecord g in p.Groups)
            {
                groups.Add(Group(g));
            }
            JsonArray saves = new JsonArray();
            foreach (SaveRecord s in p.Saves)
            {
                saves.Add(new JsonObject
                {
                    ["id"] = s.Id,
                    ["player_character_group_id"] = s.GroupId,
                    ["save_index"] = s.SaveIndex,
                    ["m_chapter_group_id"] = s.ChapterGroupId,
                    ["chapter_group_index"] = s.ChapterGroupIndex,
                    ["m_ending_id"] = 0
                });
            }
            JsonObject updateInfo = new JsonObject
            {
                ["player"] = Player(p),
                ["message_box_list"] = Presents(p),
                ["information_list"] = new JsonArray(),
                ["player_item_list"] = Items(p),
                ["player_character_group_list"] = groups,
                ["player_album_music_list"] = new JsonArray(),
                ["player_album_cg_info_list"] = new JsonArray(),
                ["player_ending_list"] = new JsonArray(),
                ["current_player_character_group_progress"] = new JsonObject
                {
                    ["m_chapter_id"] = p.Progress.ChapterId,
                    ["m_scenario_id"] = p.Progress.ScenarioId,
                    ["chapter_status"] = p.Progress.ChapterStatus,
                    ["m_check_point_id"] = p.Progress.CheckPointId,
                    ["m_ending_id"] = p.Progress.EndingId,
                    ["m_chapter_group_id"] = p.Progress.ChapterGroupId
                },
                ["player_album_scenario_info_list"] = new JsonArray(),
                ["player_save_list"] = saves,
                ["player_jacket_limit"] = new JsonObject
                {
                    ["jacket_material_limit_num"] = p.MaterialLimit,
                    ["jacket_save_limit_num"] = p.JacketSaveLimit
                },
                ["player_login_bonus_info"] = new JsonObject
                {
                    ["m_login_bonus_id"] = 0,
                    ["month_logined_times"] = 0,
                    ["last_logined_at"] = p.LastLoginAt
                },
                ["player_album_jacket_save_list"] = Snapshots(p),
                ["guest_player_list"] = new JsonArray(),
                ["player_gacha_history_list"] = new JsonArray(),
                ["gacha_list"] = new JsonArray(),
                ["current_month_ranking_page"] = 0,
                ["total_ranking_page"] = 0,
                ["vote_ranking_total_page"] = 0,
                ["message_box_count"] = p.Presents.Count,
                ["vote_ranking_info"] = new JsonObject
                {
                    ["m_ranking_id"] = 0,
                    ["start_at"] = 0,
                    ["end_at"] = 0,
                    ["vote_start_at"] = 0,
                    ["vote_end_at"] = 0,
                    ["is_entry"] = 0,
                    ["reward_url"] = string.Empty,
                    ["vote_description_url"] = string.Empty
                },
                ["current_group_ranking_info"] = new JsonObject
                {
                    ["month_fan_num"] = 0,
                    ["month_rank"] = 0,
                    ["total_fan_num"] = 0,
                    ["total_rank"] = 0
                },
                ["oneself_vote_ranking_info"] = ZeroJacket(new JsonObject { ["rank"] = 0, ["vote_num"] = 0 }),
                ["current_month_ranking_list"] = new JsonArray(),
                ["total_ranking_list"] = new JsonArray(),
                ["entry_player_list"] = new JsonArray(),
                ["vote_ranking_list"] = new JsonArray(),
                ["m_character_secret_info_list"] = new JsonArray(),
                ["event_character_list"] = new JsonArray(),
                ["current_event_character_progress"] = null,
                ["event_guest_player_list"] = new JsonArray(),
                ["oneself_event_ranking_info"] = null,
                ["event_ranking_total_page"] = 0,
                ["event_ranking_list"] = new JsonArray()
            };
            JsonObject apiInfo = new JsonObject
            {
                ["login_bonus"] = null,
                ["maintenance_info"] = null
            };
            return Envelope(master, apiInfo, updateInfo);
        }

        public static JsonArray Items(PlayerRecord p)
        {
            JsonArray items = new JsonArray();
            foreach (ItemRecord i in p.Items)
            {
                items.Add(new JsonObject
                {
                    ["id"] = i.Id,
                    ["item_type"] = i.ItemType,
                    ["m_item_id"] = i.MItemId,
                    ["m_jacket_material_id"] = i.MJacketMaterialId,
                    ["num"] = i.Num,
                    ["created_at"] = i.CreatedAt
                });
            }
            return items;
        }

        public static JsonArray Snapshots(PlayerRecord p)
        {
            JsonArray list = new JsonArray();
            foreach (JsonObject save in p.Snapshots)
            {
                list.Add(save.DeepClone());
            }
            return list;
        }

        public static JsonArray Presents(PlayerRecord p)
        {
            JsonArray presents = new JsonArray();
            foreach (PresentRecord m in p.Presents)
            {
                presents.Add(new JsonObject
                {
                    ["id"] = m.Id,
                    ["title"] = m.Title,
                    ["body"] = m.Body,
                    ["created_at"] = m.CreatedAt,
                    ["end_at"] = m.EndAt,
                    ["m_reward_id"] = m.MRewardId,
                    ["image_resource_name"] = m.ImageResourceName,
                    ["name"] = m.Name,
                    ["num"] = m.Num
                });
            }
            return presents;
        }

        public static JsonObject Group(GroupRecord g)
        {
            JsonArray characters = new JsonArray();
            foreach (CharacterRecord c in g.Characters)
            {
                characters.Add(new JsonObject
                {
                    ["id"] = c.Id,
                    ["m_character_id"] = c.MCharacterId,
                    ["fan_num"] = c.FanNum,
                    ["favor_point"] = c.FavorPoint,
                    ["get_fan_from_live"] = 0,
                    ["got_favor_point"] = 0,
                    ["body_m_jacket_material_id"] = c.BodyMaterialId,
                    ["face_m_jacket_material_id"] = c.FaceMaterialId,
                    ["making_m_jacket_material_id"] = c.MakingMaterialId,
                    ["character_jacket_point"] = c.CharacterJacketPoint
                });
            }
            return new JsonObject
            {
                ["id"] = g.Id,
                ["m_character_group_id"] = g.MCharacterGroupId,
                ["live_num"] = 0,
                ["successed_live_num"] = 0,
                ["successive_live_num"] = 0,
                ["left_m_character_id"] = g.LeftCharacterId,
                ["before_m_character_id"] = g.BeforeCharacterId,
                ["background_m_jacket_material_id"] = g.BackgroundMaterialId,
                ["logo_m_jacket_material_id"] = g.LogoMaterialId,
                ["effect_m_jacket_material_id"] = g.EffectMaterialId,
                ["jacket_point"] = g.JacketPoint,
                ["player_character_list"] = characters
            };
        }

        /// <summary>Adds the jacket fields of a two-character group entry, all 0 (no group).</summary>
        private static JsonObject ZeroJacket(JsonObject entry)
        {
            foreach (string field in new[]
            {
                "m_character_group_id", "character_1_body_m_jacket_material_id", "character_2_body_m_jacket_material_id",
                "character_1_face_m_jacket_material_id", "character_2_face_m_jacket_material_id",
                "character_1_making_m_jacket_material_id", "character_2_making_m_jacket_material_id",
                "left_m_character_id", "before_m_character_id", "background_m_jacket_material_id",
                "logo_m_jacket_material_id", "effect_m_jacket_material_id"
            })
            {
                entry[field] = 0;
            }
            return entry;
        }
    }
}
