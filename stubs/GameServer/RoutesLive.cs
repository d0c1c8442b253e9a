// Game-server stand-in: the routes of live battles, AP recovery, ranking and votes, presents, serial codes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        // AP one battle spends (the client's Live.battleAp).
        private const int BattleAp = 20;

        // A win brings each character WinFans plus a tenth of the opponent's jacket points and the
        // player WinMoney; a loss LoseFans each and LoseMoney.
        private const int WinFans = 10;
        private const int LoseFans = 3;
        private const int WinMoney = 100;
        private const int LoseMoney = 30;

        // Entries on one page of a ranking list.
        private const int RankingPageSize = 10;

        // Serial codes this stand-in accepts, each with the m_reward_id of the present it gives.
        private readonly Dictionary<string, int> serialCodes = new Dictionary<string, int>(StringComparer.Ordinal);

        /// <summary>Makes the stand-in accept that serial code, once per player, giving a present of that m_reward_id.</summary>
        public void AddSerialCode(string code, int mRewardId)
        {
            lock (apiLock)
            {
                serialCodes[code] = mRewardId;
            }
        }

        /// <summary>The route's plain effect on the player and its reply; null when the route is not one of these.</summary>
        private JsonObject LiveRoute(string path, JsonObject body, PlayerRecord player)
        {
            switch (path)
            {
                case "/api/live/guest_list":
                    return player == null ? Unknown() : GuestList(player);
                case "/api/live/pk":
                    return player == null ? Unknown() : LivePk(body, player);
                case "/api/rank/list":
                    return player == null ? Unknown() : RankList(body, player);
                case "/api/rank/vote_list":
                    return player == null ? Unknown() : VoteList(body, player);
                case "/api/rank/do_vote":
                    return player == null ? Unknown() : DoVote(body, player);
                case "/api/ranking/entry":
                    return player == null ? Unknown() : RankingEntry(body, player);
                case "/api/mail/receive":
                    return player == null ? Unknown() : MailReceive(body, player);
                case "/api/present/del":
                    return player == null ? Unknown() : PresentDel(body, player);
                case "/api/serial_code/receive":
                    return player == null ? Unknown() : SerialCode(body, player);
                default:
                    return null;
            }
        }

        /// <summary>What these jobs add to the sign-in reply.</summary>
        private void LiveSignIn(JsonObject reply, PlayerRecord player)
        {
            JsonObject updateInfo = (JsonObject)reply["UPDATE_INFO"];
            foreach (JsonNode group in (JsonArray)updateInfo["player_character_group_list"])
            {
                GroupRecord g = player.Groups.Find(r => r.Id == (int)group["id"]);
                if (g != null)
                {
                    LiveCounts(group, g);
                }
            }
            updateInfo["current_group_ranking_info"] = OwnRanking(player);
            JsonObject info = VoteRankingInfo(player);
            if (info != null)
            {
                updateInfo["vote_ranking_info"] = info;
            }
        }

        private static string PlayerName(PlayerRecord p)
        {
            return p.FirstName + " " + p.LastName;
        }

        /// <summary>A group as the client's lists carry it, with its live counts.</summary>
        private static JsonObject LiveGroup(GroupRecord g)
        {
            JsonObject group = Replies.Group(g);
            LiveCounts(group, g);
            return group;
        }

        private static void LiveCounts(JsonNode group, GroupRecord g)
        {
            group["live_num"] = g.LiveNum;
            group["successed_live_num"] = g.SuccessedLiveNum;
            group["successive_live_num"] = g.SuccessiveLiveNum;
        }

        private static JsonArray LiveGroups(PlayerRecord p)
        {
            return new JsonArray(p.Groups.Select(g => (JsonNode)LiveGroup(g)).ToArray());
        }

        // ---- live ----

        /// <summary>The other players the stand-in holds, each with its current group's jacket and jacket points.</summary>
        private JsonObject GuestList(PlayerRecord player)
        {
            JsonArray guests = new JsonArray();
            foreach (PlayerRecord other in players.All)
            {
                GroupRecord g = other.CurrentGroup;
                if (other == player || g == null || g.Characters.Count < 2)
                {
                    continue;
                }
                JsonObject guest = Replies.Group(g);
                guest.Remove("id");
                guest.Remove("live_num");
                guest.Remove("successed_live_num");
                guest.Remove("successive_live_num");
                guest["player_id"] = other.Id;
                guest["player_name"] = PlayerName(other);
                guests.Add(guest);
            }
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, new JsonObject { ["guest_player_list"] = guests });
        }

        /// <summary>
        /// A battle with a guest: spends BattleAp, wins when the player's jacket points are not below
        /// the guest's, and adds fans to each of the player's two characters and money. Guest 0 (the
        /// tutorial's battle) is a plain opponent: a group of no jacket points. A refusal (the
        /// top-level is_error, which the client reads) holds the player and groups, as a reply does.
        /// </summary>
        private JsonObject LivePk(JsonObject body, PlayerRecord player)
        {
            int guestId = Int(body, "guest_player_id");
            PlayerRecord guest = players.All.FirstOrDefault(p => p.Id == guestId && p != player);
            GroupRecord opponent = guestId == 0 ? new GroupRecord() : guest?.CurrentGroup;
            GroupRecord own = player.CurrentGroup;
            if (opponent == null || own == null || own.Characters.Count < 2
                || !player.SpendAp(BattleAp, master.ParameterInt("MAX_AP_VALUE", 100)))
            {
                return Replies.Refusal(Replies.Envelope(master, new JsonObject(), new JsonObject { ["player"] = Replies.Player(player), ["player_character_group_list"] = LiveGroups(player) }));
            }

            bool win = own.JacketPoint >= opponent.JacketPoint;
            int fans = win ? WinFans + opponent.JacketPoint / 10 : LoseFans;
            int money = win ? WinMoney : LoseMoney;
            CharacterRecord left = own.Characters.Find(c => c.MCharacterId == own.LeftCharacterId) ?? own.Characters[0];
            CharacterRecord right = own.Characters.Find(c => c != left);
            foreach (CharacterRecord c in new[] { left, right })
            {
                c.FanNum += fans;
            }
            own.AddMonthFans(2 * fans);
            own.LiveNum++;
            own.SuccessedLiveNum += win ? 1 : 0;
            own.SuccessiveLiveNum = win ? own.SuccessiveLiveNum + 1 : 0;
            player.Money += money;

            JsonObject apiInfo = new JsonObject
            {
                ["is_error"] = false,
                ["is_win"] = win,
                ["left_character_add_fan"] = fans,
                ["right_character_add_fan"] = fans,
                ["add_money"] = money,
                ["is_first_fever"] = false
            };
            JsonObject updateInfo = new JsonObject
            {
                ["player"] = Replies.Player(player),
                ["player_character_group_list"] = LiveGroups(player)
            };
            return Replies.Envelope(master, apiInfo, updateInfo);
        }

        // ---- fan ranking ----

        private static int TotalFans(PlayerRecord p)
        {
            GroupRecord g = p.CurrentGroup;
            return g == null ? 0 : g.Characters.Sum(c => c.FanNum);
        }

        private static int MonthFans(PlayerRecord p)
        {
            GroupRecord g = p.CurrentGroup;
            return g == null ? 0 : g.MonthFansNow();
        }

        /// <summary>The players with a group, most fans first (the earlier player first on a tie).</summary>
        private List<PlayerRecord> Ranked(Func<PlayerRecord, int> fans)
        {
            return players.All.Where(p => p.CurrentGroup != null).OrderByDescending(fans).ThenBy(p => p.Id).ToList();
        }

        private static int Pages(int count)
        {
            return Math.Max(1, (count + RankingPageSize - 1) / RankingPageSize);
        }

        private static JsonArray RankingPage(List<PlayerRecord> ranked, int page)
        {
            JsonArray list = new JsonArray();
            int first = (page - 1) * RankingPageSize;
            for (int i = first; i < ranked.Count && i < first + RankingPageSize; i++)
            {
                PlayerRecord p = ranked[i];
                JsonObject entry = LiveGroup(p.CurrentGroup);
                entry["rank"] = i + 1;
                entry["month_fan_num"] = MonthFans(p);
                entry["total_fan_num"] = TotalFans(p);
                entry["player_id"] = p.Id;
                entry["player_name"] = PlayerName(p);
                list.Add(entry);
            }
            return list;
        }

        private JsonObject OwnRanking(PlayerRecord player)
        {
            return new JsonObject
            {
                ["month_fan_num"] = MonthFans(player),
                ["month_rank"] = Ranked(MonthFans).IndexOf(player) + 1,
                ["total_fan_num"] = TotalFans(player),
                ["total_rank"] = Ranked(TotalFans).IndexOf(player) + 1
            };
        }

        /// <summary>
        /// The month and total fan rankings (mode 1 or 2 with pageNo: that page of that list; no mode:
        /// the first page of both) and the vote ranking (mode 3 with pageNo: that page).
        /// </summary>
        private JsonObject RankList(JsonObject body, PlayerRecord player)
        {
            int mode = Int(body, "mode");
            int page = Int(body, "pageNo");
            List<PlayerRecord> month = Ranked(MonthFans);
            List<PlayerRecord> total = Ranked(TotalFans);
            JsonObject updateInfo = new JsonObject
            {
                ["current_month_ranking_page"] = Pages(month.Count),
                ["total_ranking_page"] = Pages(total.Count),
                ["current_group_ranking_info"] = OwnRanking(player)
            };
            if (mode == 0 || mode == 1)
            {
                updateInfo["current_month_ranking_list"] = RankingPage(month, mode == 1 ? page : 1);
            }
            if (mode == 0 || mode == 2)
            {
                updateInfo["total_ranking_list"] = RankingPage(total, mode == 2 ? page : 1);
            }
            if (mode != 0 && (mode > 3 || page < 1 || page > (mode == 1 ? Pages(month.Count) : mode == 2 ? Pages(total.Count) : VotePages())))
            {
                return Refused();
            }
            string[] ranking = CurrentRanking();
            if (ranking != null)
            {
                updateInfo["vote_ranking_list"] = VoteRankingPage(mode == 3 ? page : 1);
                updateInfo["vote_ranking_info"] = VoteRankingInfo(player);
            }
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, updateInfo);
        }

        // ---- vote ranking ----

        /// <summary>The m_ranking row whose period holds the stand-in's time, or null.</summary>
        private string[] CurrentRanking()
        {
            CsvTable table = master.Get("m_ranking");
            int now = PlayerStore.Now();
            return table.Rows.FirstOrDefault(r => table.CellInt(r, "start_at") <= now && now < table.CellInt(r, "end_at"));
        }

        private JsonObject VoteRankingInfo(PlayerRecord player)
        {
            string[] row = CurrentRanking();
            if (row == null)
            {
                return null;
            }
            CsvTable table = master.Get("m_ranking");
            int id = table.CellInt(row, "id");
            return new JsonObject
            {
                ["m_ranking_id"] = id,
                ["start_at"] = table.CellInt(row, "start_at"),
                ["end_at"] = table.CellInt(row, "end_at"),
                ["vote_start_at"] = table.CellInt(row, "vote_start_at"),
                ["vote_end_at"] = table.CellInt(row, "vote_end_at"),
                ["is_entry"] = player.RankingEntries.ContainsKey(id) ? 1 : 0,
                ["reward_url"] = table.Cell(row, "reward_url") ?? string.Empty,
                ["vote_description_url"] = table.Cell(row, "vote_description_url") ?? string.Empty
            };
        }

        /// <summary>The entries of the current ranking, most votes first (the earlier entry first on a tie).</summary>
        private List<(PlayerRecord player, JsonObject entry)> VoteRanked()
        {
            string[] row = CurrentRanking();
            if (row == null)
            {
                return new List<(PlayerRecord, JsonObject)>();
            }
            int id = master.Get("m_ranking").CellInt(row, "id");
            return players.All.Where(p => p.RankingEntries.ContainsKey(id)).Select(p => (p, p.RankingEntries[id]))
                .OrderByDescending(e => (int)e.Item2["vote_num"]).ThenBy(e => (int)e.Item2["entered_at"]).ToList();
        }

        private int VotePages()
        {
            return Pages(VoteRanked().Count);
        }

        private static JsonObject VoteEntry(JsonObject entry, int rank)
        {
            JsonObject copy = (JsonObject)entry.DeepClone();
            copy.Remove("entered_at");
            copy["rank"] = rank;
            return copy;
        }

        private JsonArray VoteRankingPage(int page)
        {
            List<(PlayerRecord player, JsonObject entry)> ranked = VoteRanked();
            JsonArray list = new JsonArray();
            int first = (page - 1) * RankingPageSize;
            for (int i = first; i < ranked.Count && i < first + RankingPageSize; i++)
            {
                list.Add(VoteEntry(ranked[i].entry, i + 1));
            }
            return list;
        }

        /// <summary>The entries to vote for (everyone's but the player's), the vote ranking page and the player's own entry.</summary>
        private JsonObject VoteList(JsonObject body, PlayerRecord player)
        {
            if (CurrentRanking() == null)
            {
                return Refused();
            }
            int page = Int(body, "mode") == 3 ? Int(body, "pageNo") : 1;
            if (page < 1 || page > VotePages())
            {
                return Refused();
            }
            List<(PlayerRecord player, JsonObject entry)> ranked = VoteRanked();
            JsonArray entries = new JsonArray();
            JsonObject own = null;
            for (int i = 0; i < ranked.Count; i++)
            {
                JsonObject entry = VoteEntry(ranked[i].entry, i + 1);
                if (ranked[i].player == player)
                {
                    own = entry;
                }
                else
                {
                    entry.Remove("rank");
                    entry.Remove("vote_num");
                    entry.Remove("save_index");
                    entries.Add(entry);
                }
            }
            if (own == null)
            {
                // Not entered: rank and votes 0, no jacket.
                own = new JsonObject { ["rank"] = 0 };
                foreach (KeyValuePair<string, JsonNode> field in EntryOf(player))
                {
                    own[field.Key] = 0;
                }
            }
            own.Remove("player_id");
            own.Remove("player_name");
            own.Remove("save_index");
            own.Remove("entered_at");
            JsonObject updateInfo = new JsonObject
            {
                ["vote_ranking_total_page"] = VotePages(),
                ["oneself_vote_ranking_info"] = own,
                ["entry_player_list"] = entries,
                ["vote_ranking_list"] = VoteRankingPage(page),
                ["vote_ranking_info"] = VoteRankingInfo(player)
            };
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, updateInfo);
        }

        /// <summary>
        /// Spends one of the player's votes of the day (vote_num_a_day of the ranking) on another
        /// player's entry in the ranking's vote period; each vote brings vote_reward_money.
        /// </summary>
        private JsonObject DoVote(JsonObject body, PlayerRecord player)
        {
            string[] row = CurrentRanking();
            CsvTable table = master.Get("m_ranking");
            int now = PlayerStore.Now();
            if (row == null || table.CellInt(row, "id") != Int(body, "m_ranking_id")
                || now < table.CellInt(row, "vote_start_at") || now > table.CellInt(row, "vote_end_at"))
            {
                return Refused();
            }
            int id = table.CellInt(row, "id");
            PlayerRecord voted = players.All.FirstOrDefault(p => p.Id == Int(body, "vote_player_id"));
            if (voted == null || voted == player || !voted.RankingEntries.ContainsKey(id))
            {
                return Refused();
            }
            int perDay = table.CellInt(row, "vote_num_a_day");
            int today = now / 86400;
            if (player.VoteDay != today)
            {
                player.VoteDay = today;
                player.VotesToday = 0;
            }
            if (player.VotesToday >= perDay)
            {
                return Refused();
            }
            player.VotesToday++;
            JsonObject entry = voted.RankingEntries[id];
            entry["vote_num"] = (int)entry["vote_num"] + 1;
            int money = table.CellInt(row, "vote_reward_money");
            player.Money += money;
            JsonObject apiInfo = new JsonObject
            {
                ["is_error"] = false,
                ["get_money"] = money,
                ["reward_times_a_day"] = perDay
            };
            return Replies.Envelope(master, apiInfo, new JsonObject { ["player"] = Replies.Player(player) });
        }

        /// <summary>Enters the player's current jacket in the running ranking, once, before its vote end.</summary>
        private JsonObject RankingEntry(JsonObject body, PlayerRecord player)
        {
            string[] row = CurrentRanking();
            CsvTable table = master.Get("m_ranking");
            GroupRecord g = player.CurrentGroup;
            if (row == null || table.CellInt(row, "id") != Int(body, "m_ranking_id") || PlayerStore.Now() > table.CellInt(row, "vote_end_at")
                || g == null || g.Characters.Count < 2)
            {
                return Refused();
            }
            int id = table.CellInt(row, "id");
            if (player.RankingEntries.ContainsKey(id))
            {
                return Refused();
            }
            player.RankingEntries[id] = EntryOf(player);
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, new JsonObject { ["vote_ranking_info"] = VoteRankingInfo(player) });
        }

        /// <summary>The player's current jacket as a vote entry (a vote_ranking_list row without rank), no votes yet.</summary>
        private static JsonObject EntryOf(PlayerRecord player)
        {
            GroupRecord g = player.CurrentGroup;
            CharacterRecord left = g.Characters.Find(c => c.MCharacterId == g.LeftCharacterId) ?? g.Characters[0];
            CharacterRecord right = g.Characters.Find(c => c != left);
            return new JsonObject
            {
                ["vote_num"] = 0,
                ["player_id"] = player.Id,
                ["player_name"] = PlayerName(player),
                ["m_character_group_id"] = g.MCharacterGroupId,
                ["save_index"] = 0,
                ["character_1_body_m_jacket_material_id"] = left.BodyMaterialId,
                ["character_2_body_m_jacket_material_id"] = right.BodyMaterialId,
                ["character_1_face_m_jacket_material_id"] = left.FaceMaterialId,
                ["character_2_face_m_jacket_material_id"] = right.FaceMaterialId,
                ["character_1_making_m_jacket_material_id"] = left.MakingMaterialId,
                ["character_2_making_m_jacket_material_id"] = right.MakingMaterialId,
                ["left_m_character_id"] = g.LeftCharacterId,
                ["before_m_character_id"] = g.BeforeCharacterId,
                ["background_m_jacket_material_id"] = g.BackgroundMaterialId,
                ["logo_m_jacket_material_id"] = g.LogoMaterialId,
                ["effect_m_jacket_material_id"] = g.EffectMaterialId,
                ["entered_at"] = PlayerStore.Now()
            };
        }

        // ---- presents ----

        /// <summary>Storage the player's jacket materials take (each material's space times its number).</summary>
        private int MaterialSpace(PlayerRecord player)
        {
            CsvTable materials = master.Get("m_jacket_material");
            return player.Items.Where(i => i.MJacketMaterialId != 0)
                .Sum(i => materials.CellInt(materials.FindRow("id", i.MJacketMaterialId.ToString()) ?? new string[0], "space") * i.Num);
        }

        /// <summary>
        /// Moves the named presents into the items through m_reward_detail, in order; a present whose
        /// jacket materials would pass the storage limit stays in the box (ng). Ids no longer in the box
        /// are passed over; refused when none is. Refused or not, the reply holds the player (its
        /// tickets counted), the box and the items.
        /// </summary>
        private JsonObject MailReceive(JsonObject body, PlayerRecord player)
        {
            List<PresentRecord> presents = new List<PresentRecord>();
            JsonArray ids = body["player_mail_ids"] as JsonArray;
            foreach (JsonNode id in ids ?? new JsonArray())
            {
                int value;
                PresentRecord present = id is JsonValue && int.TryParse(id.ToString(), out value) ? player.Presents.Find(m => m.Id == value) : null;
                if (present != null && !presents.Contains(present))
                {
                    presents.Add(present);
                }
            }
            if (presents.Count == 0)
            {
                return MailReply(player, new JsonObject { ["is_error"] = true });
            }
            CsvTable details = master.Get("m_reward_detail");
            CsvTable materials = master.Get("m_jacket_material");
            int ok = 0;
            int ng = 0;
            foreach (PresentRecord present in presents)
            {
                List<string[]> rows = details.Rows.Where(r => details.CellInt(r, "m_reward_id") == present.MRewardId).ToList();
                int space = 0;
                foreach (string[] r in rows)
                {
                    string[] material = materials.FindRow("id", details.Cell(r, "m_jacket_material_id"));
                    space += material == null ? 0 : materials.CellInt(material, "space") * details.CellInt(r, "num") * present.Num;
                }
                if (space > 0 && MaterialSpace(player) + space > player.MaterialLimit)
                {
                    ng++;
                    continue;
                }
                foreach (string[] r in rows)
                {
                    AddRewardRow(player, r, details.CellInt(r, "num") * present.Num);
                }
                player.Presents.Remove(present);
                ok++;
            }
            return MailReply(player, new JsonObject { ["is_error"] = false, ["ok_count"] = ok, ["ng_count"] = ng });
        }

        private JsonObject MailReply(PlayerRecord player, JsonObject apiInfo)
        {
            SyncTickets(player);
            JsonObject updateInfo = new JsonObject
            {
                ["player"] = Replies.Player(player),
                ["message_box_list"] = Replies.Presents(player),
                ["player_item_list"] = Replies.Items(player),
                ["message_box_count"] = player.Presents.Count
            };
            return Replies.Envelope(master, apiInfo, updateInfo);
        }

        /// <summary>num of what an m_reward_detail row gives (its item, else its jacket material) goes to the items.</summary>
        private void AddRewardRow(PlayerRecord player, string[] detail, int num)
        {
            CsvTable details = master.Get("m_reward_detail");
            CsvTable items = master.Get("m_item");
            CsvTable materials = master.Get("m_jacket_material");
            string[] item = items.FindRow("id", details.Cell(detail, "m_item_id"));
            string[] material = materials.FindRow("id", details.Cell(detail, "m_jacket_material_id"));
            if (item != null)
            {
                player.AddItem(players.NewId(), items.CellInt(item, "type"), items.CellInt(item, "id"), 0, num);
            }
            else if (material != null)
            {
                player.AddItem(players.NewId(), materials.CellInt(material, "type"), 0, materials.CellInt(material, "id"), num);
            }
        }

        /// <summary>
        /// A new player has what the m_reward named by NEW_PLAYER_M_REWARD_ID gives: the materials
        /// the jacket tutorial has the player wear and the trial tickets the scenario tutorial tells of.
        /// </summary>
        private void GiveNewPlayerReward(PlayerRecord player)
        {
            CsvTable details = master.Get("m_reward_detail");
            foreach (string[] r in details.Rows.Where(r => details.CellInt(r, "m_reward_id") == master.ParameterInt("NEW_PLAYER_M_REWARD_ID", 0)))
            {
                AddRewardRow(player, r, details.CellInt(r, "num"));
            }
            SyncTickets(player);
        }

        /// <summary>Deletes a present in the box; refused when it is not there. Either way the reply holds the box.</summary>
        private JsonObject PresentDel(JsonObject body, PlayerRecord player)
        {
            int id;
            PresentRecord present = int.TryParse(Text(body, "id"), out id) ? player.Presents.Find(m => m.Id == id) : null;
            player.Presents.Remove(present);
            JsonObject updateInfo = new JsonObject
            {
                ["message_box_list"] = Replies.Presents(player),
                ["message_box_count"] = player.Presents.Count
            };
            return Replies.Envelope(master, new JsonObject { ["is_error"] = present == null }, updateInfo);
        }

        // ---- serial codes ----

        /// <summary>receive_status 1 and a present for a code the stand-in holds, the first time; 2 for an unknown code; 4 for a used one.</summary>
        private JsonObject SerialCode(JsonObject body, PlayerRecord player)
        {
            string code = (Text(body, "serial_code") ?? string.Empty).Trim();
            int mRewardId;
            int status;
            JsonObject updateInfo = new JsonObject();
            CsvTable rewards = master.Get("m_reward");
            string[] reward = serialCodes.TryGetValue(code, out mRewardId) ? rewards.FindRow("id", mRewardId.ToString()) : null;
            if (reward == null)
            {
                status = 2;
            }
            else if (player.SerialCodes.Contains(code))
            {
                status = 4;
            }
            else
            {
                status = 1;
                player.SerialCodes.Add(code);
                player.Presents.Add(new PresentRecord
                {
                    Id = players.NewId(),
                    Title = rewards.Cell(reward, "name"),
                    Body = rewards.Cell(reward, "description"),
                    CreatedAt = PlayerStore.Now(),
                    MRewardId = mRewardId,
                    ImageResourceName = rewards.Cell(reward, "image_resource_name"),
                    Name = rewards.Cell(reward, "name"),
                    Num = 1
                });
                updateInfo["message_box_list"] = Replies.Presents(player);
                updateInfo["message_box_count"] = player.Presents.Count;
            }
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false, ["receive_status"] = status }, updateInfo);
        }
    }

    internal sealed partial class PlayerRecord
    {
        /// <summary>The player's entries by m_ranking_id: the entered jacket (a vote_ranking_list row) with its vote_num.</summary>
        public Dictionary<int, JsonObject> RankingEntries = new Dictionary<int, JsonObject>();

        /// <summary>The day (days since 1970, UTC) of the player's last vote and the votes spent that day.</summary>
        public int VoteDay;
        public int VotesToday;

        /// <summary>Serial codes the player has used.</summary>
        public HashSet<string> SerialCodes = new HashSet<string>(StringComparer.Ordinal);
    }

    internal sealed partial class GroupRecord
    {
        public int LiveNum;
        public int SuccessedLiveNum;
        public int SuccessiveLiveNum;

        /// <summary>Fans gained in the month FanMonth (year * 12 + month, UTC).</summary>
        public int MonthFans;
        public int FanMonth;

        private static int MonthNow()
        {
            DateTimeOffset now = DateTimeOffset.FromUnixTimeSeconds(PlayerStore.Now());
            return now.Year * 12 + now.Month;
        }

        public int MonthFansNow()
        {
            return FanMonth == MonthNow() ? MonthFans : 0;
        }

        public void AddMonthFans(int fans)
        {
            MonthFans = MonthFansNow() + fans;
            FanMonth = MonthNow();
        }
    }
}
