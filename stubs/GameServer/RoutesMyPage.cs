// Game-server stand-in: the routes of My Page and the screens around it: system info, fans, name, snapshots, review reward, login bonus and news.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    internal sealed partial class PlayerRecord
    {
        /// <summary>The m_login_bonus the player's logins of this month count for, the count, and when the last bonus was given (0: never).</summary>
        public int LoginBonusId;
        public int MonthLoginedTimes;
        public int LastLoginBonusAt;

        /// <summary>The information ids whose review reward the player has had.</summary>
        public List<int> ReviewedInformation = new List<int>();

        /// <summary>
        /// On a later (server) day than the last grant, the free tickets are the day's number again;
        /// the tickets' day begins at 4:00, as the client's texts say.
        /// </summary>
        public void GrantDailyFreeTickets(int dayNum)
        {
            int now = PlayerStore.Now();
            if (DateTimeOffset.FromUnixTimeSeconds(now).LocalDateTime.AddHours(-4).Date > DateTimeOffset.FromUnixTimeSeconds(LastGetTicketAt).LocalDateTime.AddHours(-4).Date)
            {
                FreeTicketNum = dayNum;
                LastGetTicketAt = now;
            }
        }
    }

    public sealed partial class GameServerStandIn
    {
        // The jacket fields of a player_album_jacket_save_list row, as the client sends them to /api/jacketsnap/add.
        private static readonly string[] SnapshotFields =
        {
            "m_character_group_id", "character_1_body_m_jacket_material_id", "character_2_body_m_jacket_material_id",
            "character_1_face_m_jacket_material_id", "character_2_face_m_jacket_material_id",
            "character_1_making_m_jacket_material_id", "character_2_making_m_jacket_material_id",
            "left_m_character_id", "before_m_character_id", "background_m_jacket_material_id",
            "logo_m_jacket_material_id", "effect_m_jacket_material_id"
        };

        /// <summary>The route's plain effect on the player and its reply; null when the route is not one of these.</summary>
        private JsonObject MyPageRoute(string path, JsonObject body, PlayerRecord player)
        {
            switch (path)
            {
                case "/api/status/fans":
                    return player == null ? Unknown() : Fans(player);
                case "/api/player/updatename":
                    return player == null ? Unknown() : UpdateName(body, player);
                case "/api/jacketsnap/add":
                    return player == null ? Unknown() : AddSnapshot(body, player);
                case "/api/player/review_reward":
                    return player == null ? Unknown() : ReviewReward(body, player);
                default:
                    return null;
            }
        }

        /// <summary>What these jobs add to the sign-in reply: the day's free tickets and login bonus (a present), and the news in force.</summary>
        private void MyPageSignIn(JsonObject reply, PlayerRecord player)
        {
            player.GrantDailyFreeTickets(master.ParameterInt("DEFAULT_TICKET_NUM", 0));
            reply["UPDATE_INFO"]["player"] = Replies.Player(player);
            reply["API_INFO"]["login_bonus"] = LoginBonus(player);
            reply["UPDATE_INFO"]["player_login_bonus_info"] = new JsonObject
            {
                ["m_login_bonus_id"] = player.LoginBonusId,
                ["month_logined_times"] = player.MonthLoginedTimes,
                ["last_logined_at"] = player.LastLoginBonusAt
            };
            reply["UPDATE_INFO"]["message_box_list"] = Replies.Presents(player);
            reply["UPDATE_INFO"]["message_box_count"] = player.Presents.Count;
            JsonArray information = new JsonArray();
            foreach (string[] row in InformationInForce())
            {
                information.Add(Information(row));
            }
            reply["UPDATE_INFO"]["information_list"] = information;
        }

        /// <summary>The current group's fans of this month and in total, and their ranks, as the fan ranking keeps them.</summary>
        private JsonObject Fans(PlayerRecord player)
        {
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, new JsonObject { ["current_group_ranking_info"] = OwnRanking(player) });
        }

        /// <summary>Both names, each 1 to 5 characters and together free of NG words; a refusal keeps the old names (is_error true).</summary>
        private JsonObject UpdateName(JsonObject body, PlayerRecord player)
        {
            string firstName = (Text(body, "first_name") ?? string.Empty).Trim();
            string lastName = (Text(body, "last_name") ?? string.Empty).Trim();
            CsvTable ngWords = master.Get("m_ng_word_client");
            string joined = firstName + lastName;
            bool refused = firstName.Length == 0 || lastName.Length == 0 || firstName.Length > 5 || lastName.Length > 5
                || ngWords.Rows.Any(row => !string.IsNullOrEmpty(ngWords.Cell(row, "word_text")) && joined.Contains(ngWords.Cell(row, "word_text")));
            if (!refused)
            {
                player.FirstName = firstName;
                player.LastName = lastName;
            }
            return Replies.Envelope(master, new JsonObject { ["is_error"] = refused }, new JsonObject { ["player"] = Replies.Player(player) });
        }

        /// <summary>Adds the jacket sent as a new album row; refused at the save limit or for a group the player does not have.</summary>
        private JsonObject AddSnapshot(JsonObject body, PlayerRecord player)
        {
            if (player.Snapshots.Count >= player.JacketSaveLimit)
            {
                return Replies.Error(master, "jacket_save_limit", "the album is full");
            }
            int groupId = Int(body, "m_character_group_id");
            if (groupId != 0 && !player.Groups.Exists(g => g.MCharacterGroupId == groupId))
            {
                return Replies.Error(master, "invalid_group", "the player has no such character group");
            }
            JsonObject save = new JsonObject
            {
                ["id"] = players.NewId(),
                ["save_index"] = player.Snapshots.Count == 0 ? 1 : player.Snapshots.Max(s => (int)s["save_index"]) + 1
            };
            foreach (string field in SnapshotFields)
            {
                save[field] = Int(body, field);
            }
            player.Snapshots.Add(save);
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, new JsonObject { ["player_album_jacket_save_list"] = Replies.Snapshots(player) });
        }

        /// <summary>The reward of a review news item (information in force with is_review 1), once per information id, as a present.</summary>
        private JsonObject ReviewReward(JsonObject body, PlayerRecord player)
        {
            int infoId = Int(body, "infoId");
            CsvTable table = master.Get("m_information");
            string[] row = InformationInForce().FirstOrDefault(r => table.CellInt(r, "id") == infoId && table.CellInt(r, "is_review") == 1);
            if (row == null)
            {
                return Replies.Error(master, "invalid_information", "no review news has this id");
            }
            if (player.ReviewedInformation.Contains(infoId))
            {
                return Replies.Error(master, "already_received", "the review reward of this news was given");
            }
            PresentRecord present = Present(player, table.CellInt(row, "m_reward_id"), table.Cell(row, "title"), table.Cell(row, "title"), 0);
            if (present == null)
            {
                return Replies.Error(master, "invalid_reward", "the news names no m_reward row");
            }
            player.ReviewedInformation.Add(infoId);
            JsonObject updateInfo = new JsonObject { ["message_box_list"] = Replies.Presents(player), ["message_box_count"] = player.Presents.Count };
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, updateInfo);
        }

        /// <summary>
        /// On the first sign-in of a (server) day: counts the login in the month's bonus (the latest
        /// m_login_bonus begun; the count starts again in a new month or bonus) and puts that day's
        /// m_login_bonus_detail reward in the present box. Null when no bonus is due.
        /// </summary>
        private JsonObject LoginBonus(PlayerRecord player)
        {
            int now = PlayerStore.Now();
            DateTime today = LocalTime(now);
            CsvTable bonuses = master.Get("m_login_bonus");
            string[] bonus = null;
            DateTime bonusStart = DateTime.MinValue;
            foreach (string[] row in bonuses.Rows)
            {
                DateTime start;
                if (DateTime.TryParse(bonuses.Cell(row, "start_at"), CultureInfo.InvariantCulture, DateTimeStyles.None, out start) && start <= today && start >= bonusStart)
                {
                    bonus = row;
                    bonusStart = start;
                }
            }
            DateTime last = LocalTime(player.LastLoginBonusAt);
            if (bonus == null || (player.LastLoginBonusAt != 0 && last.Date >= today.Date))
            {
                return null;
            }
            int bonusId = bonuses.CellInt(bonus, "id");
            if (player.LastLoginBonusAt == 0 || player.LoginBonusId != bonusId || last.Year != today.Year || last.Month != today.Month)
            {
                player.LoginBonusId = bonusId;
                player.MonthLoginedTimes = 0;
            }
            player.MonthLoginedTimes++;
            player.LastLoginBonusAt = now;
            CsvTable details = master.Get("m_login_bonus_detail");
            string[] detail = details.Rows.FirstOrDefault(r => details.CellInt(r, "m_login_bonus_id") == bonusId && details.CellInt(r, "login_num") == player.MonthLoginedTimes);
            if (detail == null)
            {
                return null;
            }
            int rewardId = details.CellInt(detail, "m_reward_id");
            PresentRecord present = Present(player, rewardId, details.Cell(detail, "reward_title"), details.Cell(detail, "reward_message"), details.CellInt(detail, "reward_num"));
            if (present == null)
            {
                return null;
            }
            CsvTable rewards = master.Get("m_reward");
            string[] reward = rewards.FindRow("id", rewardId.ToString());
            return new JsonObject
            {
                ["m_reward_id"] = rewardId,
                ["reward_title"] = details.Cell(detail, "reward_title"),
                ["reward_level"] = details.CellInt(detail, "reward_level"),
                ["reward_num"] = present.Num,
                ["login_num"] = player.MonthLoginedTimes,
                ["name"] = rewards.Cell(reward, "name"),
                ["description"] = rewards.Cell(reward, "description"),
                ["image_resource_name"] = rewards.Cell(reward, "image_resource_name")
            };
        }

        /// <summary>Puts the m_reward row's reward (num of it, or its num_for_show when 0) in the player's present box; null without such a row.</summary>
        private PresentRecord Present(PlayerRecord player, int rewardId, string title, string text, int num)
        {
            CsvTable rewards = master.Get("m_reward");
            string[] reward = rewards.FindRow("id", rewardId.ToString());
            if (reward == null)
            {
                return null;
            }
            int now = PlayerStore.Now();
            PresentRecord present = new PresentRecord
            {
                Id = players.NewId(),
                Title = title,
                Body = text,
                CreatedAt = now,
                EndAt = now + 30 * 24 * 3600,
                MRewardId = rewardId,
                ImageResourceName = rewards.Cell(reward, "image_resource_name"),
                Name = rewards.Cell(reward, "name"),
                Num = num > 0 ? num : rewards.CellInt(reward, "num_for_show")
            };
            player.Presents.Add(present);
            return present;
        }

        /// <summary>The m_information rows whose start_at..end_at holds the server time now, by order_no.</summary>
        private IEnumerable<string[]> InformationInForce()
        {
            CsvTable table = master.Get("m_information");
            int now = PlayerStore.Now();
            return table.Rows.Where(row => Timestamp(table.Cell(row, "start_at")) <= now && now < Timestamp(table.Cell(row, "end_at")))
                .OrderBy(row => table.CellInt(row, "order_no"));
        }

        private JsonObject Information(string[] row)
        {
            CsvTable table = master.Get("m_information");
            return new JsonObject
            {
                ["id"] = table.CellInt(row, "id"),
                ["title"] = table.Cell(row, "title"),
                ["url"] = table.Cell(row, "url"),
                ["start_at"] = Timestamp(table.Cell(row, "start_at")),
                ["end_at"] = Timestamp(table.Cell(row, "end_at")),
                ["information_type"] = table.CellInt(row, "information_type"),
                ["image_resource_name"] = table.Cell(row, "image_resource_name"),
                ["relation_data_id"] = table.CellInt(row, "relation_data_id"),
                ["is_external_links"] = table.CellInt(row, "is_external_links"),
                ["is_display_popup"] = table.CellInt(row, "is_display_popup"),
                ["is_review"] = table.CellInt(row, "is_review"),
                ["order_no"] = table.CellInt(row, "order_no")
            };
        }

        /// <summary>A master date text ("2017-01-01 00:00:00", local time) as Unix seconds; 0 when it is not a date.</summary>
        private static int Timestamp(string text)
        {
            DateTime date;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out date)
                ? (int)new DateTimeOffset(date).ToUnixTimeSeconds() : 0;
        }

        private static DateTime LocalTime(int timestamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime;
        }
    }
}
