// Game-server stand-in: the routes of the story: scenario start, choice, end, checkpoints, endings, secrets, teams, favor and ticket recovery.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    internal sealed partial class PlayerRecord
    {
        /// <summary>Each other group's story progress, kept while another group is the current one.</summary>
        public Dictionary<int, ProgressRecord> GroupProgress = new Dictionary<int, ProgressRecord>();

        /// <summary>The endings reached (player_ending_list rows: m_ending_id per group).</summary>
        public List<(int GroupId, int CharacterId, int EndingId, int GetAt)> Endings = new List<(int, int, int, int)>();

        /// <summary>The m_character_secret ids opened.</summary>
        public HashSet<int> OpenedSecrets = new HashSet<int>();
    }

    internal sealed partial class ProgressRecord
    {
        /// <summary>The scenario's end was reported and its choice is still to be made.</summary>
        public bool AwaitingChoice;

        /// <summary>A character's favor went up in the chapter now being read.</summary>
        public bool FavorUp;
    }

    public sealed partial class GameServerStandIn
    {
        private const int TrueEnd = 999999;
        private const int TicketItem = 7;
        private const int TeamSlotItem = 12;
        private const int FavorItem = 13;

        /// <summary>The route's plain effect on the player and its reply; null when the route is not one of these.</summary>
        private JsonObject StoryRoute(string path, JsonObject body, PlayerRecord player)
        {
            Func<JsonObject, PlayerRecord, JsonObject> route;
            switch (path)
            {
                case "/api/scenario/start": route = ScenarioStart; break;
                case "/api/scenario/choice": route = ScenarioChoice; break;
                case "/api/scenario/end": route = ScenarioEnd; break;
                case "/api/scenario/checkpoint": route = ScenarioCheckpoint; break;
                case "/api/scenario/ending_start": route = EndingStart; break;
                case "/api/scenario/ending_end": route = EndingEnd; break;
                case "/api/scenario/secret": route = OpenSecret; break;
                case "/api/scenario/reset_progress": route = ResetProgress; break;
                case "/api/charactergroup/switch": route = SwitchGroup; break;
                case "/api/charactergroup/add_apace": route = AddGroupSpace; break;
                case "/api/charactergroup/create": route = CreateGroup; break;
                case "/api/player/add_favor": route = AddFavor; break;
                default: return null;
            }
            return player == null ? Unknown() : route(body, player);
        }

        /// <summary>What these jobs add to the sign-in reply.</summary>
        private void StorySignIn(JsonObject reply, PlayerRecord player)
        {
            SyncTickets(player);
            JsonObject updateInfo = (JsonObject)reply["UPDATE_INFO"];
            updateInfo["player"]["player_login_info"]["ticket_num"] = player.TicketNum;
            updateInfo["player_save_list"] = SaveList(player);
            updateInfo["player_ending_list"] = EndingList(player);
            updateInfo["m_character_secret_info_list"] = SecretList(player);
        }

        /// <summary>
        /// Test setup, standing in for what a live, a shop purchase, a present or the jacket editor
        /// would do to the (newest) player: adds num of an item.
        /// </summary>
        public void GiveItem(int itemType, int mItemId, int mJacketMaterialId, int num)
        {
            lock (apiLock)
            {
                PlayerRecord player = players.All.Last();
                player.AddItem(players.NewId(), itemType, mItemId, mJacketMaterialId, num);
                SyncTickets(player);
            }
        }

        /// <summary>Test setup: the newest player's free tickets.</summary>
        public void SetFreeTickets(int num)
        {
            lock (apiLock)
            {
                players.All.Last().FreeTicketNum = num;
            }
        }

        /// <summary>Test setup: each character of the newest player's current group gains that many fans.</summary>
        public void AddFans(int fans)
        {
            lock (apiLock)
            {
                players.All.Last().CurrentGroup.Characters.ForEach(c => c.FanNum += fans);
            }
        }

        /// <summary>Test setup: the character of the current group the material is for (or the first) wears it.</summary>
        public void Wear(int mJacketMaterialId)
        {
            lock (apiLock)
            {
                CsvTable materials = master.Get("m_jacket_material");
                string[] row = materials.FindRow("id", mJacketMaterialId.ToString());
                List<CharacterRecord> characters = players.All.Last().CurrentGroup.Characters;
                CharacterRecord character = characters.Find(c => c.MCharacterId == Int(row, "m_jacket_material", "only_m_character_id")) ?? characters[0];
                switch (Int(row, "m_jacket_material", "type"))
                {
                    case 3: character.MakingMaterialId = mJacketMaterialId; break;
                    case 4: character.FaceMaterialId = mJacketMaterialId; break;
                    default: character.BodyMaterialId = mJacketMaterialId; break;
                }
            }
        }

        /// <summary>
        /// Starts (one ticket: the free ticket first, else a ticket item) or continues the current
        /// chapter; at a checkpoint it answers the checkpoint and spends nothing. Refused for a team
        /// without a chapter group or chapter.
        /// </summary>
        private JsonObject ScenarioStart(JsonObject body, PlayerRecord player)
        {
            ProgressRecord progress = player.Progress;
            JsonObject apiInfo = new JsonObject();
            if (progress.EndingId != 0)
            {
                return Replies.Error(master, "ending", "the story is at an ending: ending_start plays it");
            }
            if (progress.CheckPointId != 0)
            {
                apiInfo["scenario_check_point"] = CheckPoint(progress.CheckPointId, player);
                return StoryReply(player, apiInfo);
            }
            if (progress.ChapterStatus == 0)
            {
                if (progress.ChapterId == 0)
                {
                    progress.ChapterId = NextChapter(progress.ChapterGroupId, 0);
                }
                string[] first = progress.ChapterGroupId == 0 || progress.ChapterId == 0 ? null : Rows("m_scenario", "m_chapter_id", progress.ChapterId).OrderBy(r => master.Get("m_scenario").CellInt(r, "scenario_index")).FirstOrDefault();
                if (first == null)
                {
                    return Replies.Error(master, "no_chapter", "the group has no chapter to read");
                }
                if (!SpendTicket(player))
                {
                    return Replies.Error(master, "ticket_shortage", "no ticket left");
                }
                progress.ChapterStatus = 1;
                progress.ScenarioId = Int(first, "m_scenario", "id");
                progress.AwaitingChoice = false;
                progress.FavorUp = false;
            }
            apiInfo["current_scenario_info"] = ScenarioInfo(progress.ScenarioId);
            if (progress.AwaitingChoice)
            {
                apiInfo["scenario_choice_list"] = Choices(progress.ScenarioId);
            }
            return StoryReply(player, apiInfo);
        }

        /// <summary>The detail's favor goes to its character; the story goes on at the detail's next scenario.</summary>
        private JsonObject ScenarioChoice(JsonObject body, PlayerRecord player)
        {
            ProgressRecord progress = player.Progress;
            string[] detail = Row("m_scenario_choice_detail", Int(body, "m_scenario_choice_detail_id"));
            if (detail == null || !progress.AwaitingChoice
                || Int(detail, "m_scenario_choice_detail", "m_scenario_choice_id") != Int(Row("m_scenario", progress.ScenarioId), "m_scenario", "m_scenario_choice_id"))
            {
                return Replies.Error(master, "invalid_choice", "not a choice of the scenario being read");
            }
            CharacterRecord character = player.CurrentGroup.Characters.Find(c => c.MCharacterId == Int(detail, "m_scenario_choice_detail", "m_character_id_favor_up"));
            progress.FavorUp |= AddFavorPoint(character, Int(detail, "m_scenario_choice_detail", "favor_point"));
            progress.AwaitingChoice = false;
            progress.ScenarioId = Int(detail, "m_scenario_choice_detail", "next_m_scenario_id");
            return StoryReply(player, new JsonObject { ["current_scenario_info"] = ScenarioInfo(progress.ScenarioId) }, true);
        }

        /// <summary>
        /// The scenario read to its end: its choice, its next scenario, or the chapter's end (the
        /// chapter's bonus, its checkpoint or the next chapter).
        /// </summary>
        private JsonObject ScenarioEnd(JsonObject body, PlayerRecord player)
        {
            ProgressRecord progress = player.Progress;
            string[] scenario = Row("m_scenario", progress.ScenarioId);
            if (progress.ChapterStatus != 1 || scenario == null || Int(body, "m_scenario_id") != progress.ScenarioId)
            {
                return Replies.Error(master, "invalid_scenario", "not the scenario being read");
            }
            JsonObject apiInfo = new JsonObject();
            int next = Int(scenario, "m_scenario", "next_m_scenario_id");
            if (Int(scenario, "m_scenario", "m_scenario_choice_id") != 0)
            {
                progress.AwaitingChoice = true;
                apiInfo["current_scenario_info"] = ScenarioInfo(progress.ScenarioId);
                apiInfo["scenario_choice_list"] = Choices(progress.ScenarioId);
            }
            else if (next != 0)
            {
                progress.ScenarioId = next;
                apiInfo["current_scenario_info"] = ScenarioInfo(next);
            }
            else
            {
                string[] chapter = Row("m_chapter", progress.ChapterId);
                apiInfo["is_last_chapter"] = Int(chapter, "m_chapter", "is_last_chapter") == 1;
                apiInfo["is_favor_up"] = progress.FavorUp;
                string[] deck = Rows("m_reward_deck", "m_chapter_id", progress.ChapterId).FirstOrDefault();
                if (deck != null)
                {
                    apiInfo["chapter_bonus_item"] = ChapterBonus(player, Int(deck, "m_reward_deck", "m_reward_id"));
                }
                int checkPointId = Int(chapter, "m_chapter", "m_check_point_id");
                progress.ChapterStatus = 0;
                progress.ScenarioId = 0;
                progress.FavorUp = false;
                if (checkPointId != 0)
                {
                    progress.CheckPointId = checkPointId;
                    apiInfo["scenario_check_point"] = CheckPoint(checkPointId, player);
                }
                else
                {
                    ToNextChapter(progress);
                }
            }
            return StoryReply(player, apiInfo, true);
        }

        /// <summary>
        /// Passes the checkpoint the progress waits at: a fan checkpoint with the group's fans at
        /// its fan_num, a jacket checkpoint with its key material worn (its favor and bonus scenario).
        /// </summary>
        private JsonObject ScenarioCheckpoint(JsonObject body, PlayerRecord player)
        {
            ProgressRecord progress = player.Progress;
            string[] checkPoint = Row("m_check_point", progress.CheckPointId);
            if (checkPoint == null || Int(body, "m_check_point_id") != progress.CheckPointId)
            {
                return Replies.Error(master, "invalid_check_point", "not the checkpoint the story waits at");
            }
            JsonObject apiInfo = new JsonObject();
            int fanNum = Int(checkPoint, "m_check_point", "fan_num");
            if (fanNum > 0)
            {
                if (player.CurrentGroup.Characters.Sum(c => c.FanNum) < fanNum)
                {
                    return Replies.Error(master, "fan_shortage", "the group has too few fans");
                }
            }
            else
            {
                string[] key = Row("m_check_point_key_material", Int(body, "m_check_point_key_material_id"));
                int materialId = Int(key, "m_check_point_key_material", "m_jacket_material_id");
                CharacterRecord wearer = player.CurrentGroup.Characters.Find(c => Wears(c, materialId));
                if (key == null || Int(key, "m_check_point_key_material", "m_check_point_id") != progress.CheckPointId || wearer == null)
                {
                    return Replies.Error(master, "key_material", "the key material is not worn");
                }
                apiInfo["is_favor_up"] = AddFavorPoint(wearer, Int(key, "m_check_point_key_material", "up_favor_point"));
                string[] bonus = Row("m_scenario", Int(Row("m_jacket_material", materialId), "m_jacket_material", "m_bonus_scenario_id"));
                if (bonus != null)
                {
                    apiInfo["bonus_utage_file_path"] = Cell(bonus, "m_scenario", "utage_file_path");
                    apiInfo["bonus_utage_file_name"] = Cell(bonus, "m_scenario", "utage_file_name");
                    apiInfo["bonus_scenario_type"] = Int(bonus, "m_scenario", "scenario_type");
                }
            }
            progress.CheckPointId = 0;
            ToNextChapter(progress);
            return StoryReply(player, apiInfo, true);
        }

        /// <summary>
        /// At the final checkpoint: the ending the main character's favor and the fans reach
        /// (m_ending_condition; the main character as the final checkpoint shows it) and its first
        /// scenario, for one ticket as a story start; during an ending its current scenario; after
        /// the true end the secrets. A refusal holds the player and progress, as a reply does.
        /// </summary>
        private JsonObject EndingStart(JsonObject body, PlayerRecord player)
        {
            ProgressRecord progress = player.Progress;
            JsonObject apiInfo = new JsonObject();
            if (progress.EndingId == TrueEnd)
            {
                return StoryReply(player, apiInfo);
            }
            if (progress.EndingId == 0)
            {
                if (progress.CheckPointId != -1)
                {
                    return Replies.Refusal(StoryReply(player, apiInfo));
                }
                List<CharacterRecord> pair = player.CurrentGroup.Characters;
                CharacterRecord main = pair.OrderByDescending(c => c.FavorPoint).ThenByDescending(c => c.FanNum).ThenBy(c => c.MCharacterId).First();
                CsvTable conditions = master.Get("m_ending_condition");
                string[] condition = conditions.Rows.FirstOrDefault();
                int resultType = main.FavorPoint >= Int(condition, "m_ending_condition", "special_favor_point") && pair.Min(c => c.FanNum) >= Int(condition, "m_ending_condition", "special_fan_num") ? 1
                    : main.FavorPoint >= Int(condition, "m_ending_condition", "good_favor_point") ? 2 : 3;
                CsvTable endings = master.Get("m_ending");
                string[] ending = endings.Rows.FirstOrDefault(r => endings.CellInt(r, "m_character_id") == main.MCharacterId && endings.CellInt(r, "result_type") == resultType);
                string[] first = EndingChapters(Int(ending, "m_ending", "id")).FirstOrDefault();
                if (first == null || !SpendTicket(player))
                {
                    return Replies.Refusal(StoryReply(player, apiInfo));
                }
                progress.EndingId = Int(ending, "m_ending", "id");
                progress.CheckPointId = 0;
                progress.ChapterStatus = 1;
                progress.ScenarioId = Int(first, "m_ending_chapter", "m_scenario_id");
                player.Endings.RemoveAll(e => e.GroupId == player.CurrentGroupId);
                player.Endings.Add((player.CurrentGroupId, main.MCharacterId, progress.EndingId, PlayerStore.Now()));
            }
            apiInfo["current_scenario_info"] = ScenarioInfo(progress.ScenarioId);
            return StoryReply(player, apiInfo);
        }

        /// <summary>
        /// The ending's scenario read: its next chapter, or its end: the true end (result type 1)
        /// opens the secrets and gives a save slot; any other ending returns to the final checkpoint.
        /// </summary>
        private JsonObject EndingEnd(JsonObject body, PlayerRecord player)
        {
            ProgressRecord progress = player.Progress;
            List<string[]> chapters = EndingChapters(progress.EndingId);
            int index = chapters.FindIndex(r => Int(r, "m_ending_chapter", "m_scenario_id") == progress.ScenarioId);
            if (progress.EndingId == 0 || progress.EndingId == TrueEnd || index < 0 || Int(body, "m_scenario_id") != progress.ScenarioId)
            {
                return Replies.Error(master, "invalid_scenario", "not the ending scenario being read");
            }
            if (index + 1 < chapters.Count)
            {
                progress.ScenarioId = Int(chapters[index + 1], "m_ending_chapter", "m_scenario_id");
            }
            else if (Int(Row("m_ending", progress.EndingId), "m_ending", "result_type") == 1)
            {
                progress.EndingId = TrueEnd;
                progress.ChapterStatus = 0;
                player.Saves.Add(new SaveRecord { Id = players.NewId(), SaveIndex = player.Saves.Max(s => s.SaveIndex) + 1 });
            }
            else
            {
                progress.EndingId = 0;
                progress.CheckPointId = -1;
                progress.ChapterStatus = 0;
                progress.ScenarioId = 0;
            }
            JsonObject reply = StoryReply(player, new JsonObject(), true);
            reply["UPDATE_INFO"]["message_box_list"] = Replies.Presents(player);
            reply["UPDATE_INFO"]["message_box_count"] = player.Presents.Count;
            return reply;
        }

        /// <summary>Opens a secret of the group's characters after the true end, when its fans and favor or its worn material are there; else refused (API_INFO.is_error).</summary>
        private JsonObject OpenSecret(JsonObject body, PlayerRecord player)
        {
            string[] secret = Row("m_character_secret", Int(body, "m_character_secret_id"));
            CharacterRecord character = player.CurrentGroup.Characters.Find(c => c.MCharacterId == Int(secret, "m_character_secret", "m_character_id"));
            bool open = secret != null && character != null && player.Progress.EndingId == TrueEnd
                && (Int(secret, "m_character_secret", "fan_num") != 0
                    ? character.FanNum >= Int(secret, "m_character_secret", "fan_num") && character.FavorPoint >= Int(secret, "m_character_secret", "favor_point")
                    : Wears(character, Int(secret, "m_character_secret", "m_jacket_material_id")));
            if (!open)
            {
                return Refused();
            }
            player.OpenedSecrets.Add(Int(secret, "m_character_secret", "id"));
            return StoryReply(player, new JsonObject());
        }

        /// <summary>A group whose story reached the true end starts it again from its first chapter group. A refusal holds the player, groups, progress and saves, as a reply does.</summary>
        private JsonObject ResetProgress(JsonObject body, PlayerRecord player)
        {
            int groupId = Int(body, "player_character_group_id");
            GroupRecord group = player.Groups.Find(g => g.Id == groupId);
            if (group == null || ProgressOf(player, groupId).EndingId != TrueEnd)
            {
                return Replies.Refusal(StoryReply(player, new JsonObject(), true));
            }
            ProgressRecord fresh = FreshProgress(group);
            if (groupId == player.CurrentGroupId)
            {
                player.Progress = fresh;
            }
            else
            {
                player.GroupProgress[groupId] = fresh;
            }
            player.Endings.RemoveAll(e => e.GroupId == groupId);
            return StoryReply(player, new JsonObject(), true);
        }

        /// <summary>Another group of the player becomes the current one. A refusal holds the player and progress, as a reply does.</summary>
        private JsonObject SwitchGroup(JsonObject body, PlayerRecord player)
        {
            GroupRecord group = player.Groups.Find(g => g.Id == Int(body, "player_character_group_id"));
            if (group == null || group.Id == player.CurrentGroupId)
            {
                return Replies.Refusal(StoryReply(player, new JsonObject()));
            }
            MakeCurrent(player, group);
            return StoryReply(player, new JsonObject());
        }

        /// <summary>
        /// Team-slot items (item_type 12) give as many empty save slots, up to MAX_CHARACTER_GROUP_NUM.
        /// Refused or not, the reply holds the items and the save slots.
        /// </summary>
        private JsonObject AddGroupSpace(JsonObject body, PlayerRecord player)
        {
            int num = Int(body, "num");
            ItemRecord item = player.Items.Find(i => i.ItemType == TeamSlotItem);
            bool refused = Int(body, "item_type") != TeamSlotItem || num <= 0 || item == null || player.Saves.Count + num > master.ParameterInt("MAX_CHARACTER_GROUP_NUM", 0)
                || !player.SpendItem(TeamSlotItem, item.MItemId, 0, num);
            for (int i = 0; !refused && i < num; i++)
            {
                player.Saves.Add(new SaveRecord { Id = players.NewId(), SaveIndex = player.Saves.Max(s => s.SaveIndex) + 1 });
            }
            JsonObject updateInfo = new JsonObject { ["player_item_list"] = Replies.Items(player), ["player_save_list"] = SaveList(player) };
            return Replies.Envelope(master, new JsonObject { ["is_error"] = refused }, updateInfo);
        }

        /// <summary>A new group of two characters in an empty save slot; it becomes the current group. A refusal holds the player, groups, progress and saves, as a reply does.</summary>
        private JsonObject CreateGroup(JsonObject body, PlayerRecord player)
        {
            SaveRecord save = player.Saves.Find(s => s.Id == Int(body, "player_save_id"));
            int id1 = Int(body, "m_character_id_1");
            int id2 = Int(body, "m_character_id_2");
            CsvTable characters = master.Get("m_character");
            if (save == null || save.GroupId != 0 || id1 == id2 || characters.FindRow("id", id1.ToString()) == null || characters.FindRow("id", id2.ToString()) == null)
            {
                return Replies.Refusal(StoryReply(player, new JsonObject(), true));
            }
            GroupRecord group = players.NewGroup(master, id1, id2);
            player.Groups.Add(group);
            save.GroupId = group.Id;
            MakeCurrent(player, group);
            return StoryReply(player, new JsonObject(), true);
        }

        /// <summary>
        /// Favor items (item_type 13): each adds its m_item value as a share of 100 (0.1: 10 points, as the client shows it) to the character's favor, up to MAX_FAVOR_POINT.
        /// Refused or not, the reply holds the groups and the items.
        /// </summary>
        private JsonObject AddFavor(JsonObject body, PlayerRecord player)
        {
            int num = Int(body, "num");
            CharacterRecord character = player.CurrentGroup.Characters.Find(c => c.Id == Int(body, "player_character_id"));
            ItemRecord item = player.Items.Find(i => i.ItemType == FavorItem);
            bool refused = Int(body, "item_type") != FavorItem || num <= 0 || character == null || item == null || !player.SpendItem(FavorItem, item.MItemId, 0, num);
            if (!refused)
            {
                double value;
                double.TryParse(Cell(Row("m_item", item.MItemId), "m_item", "value"), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                AddFavorPoint(character, (int)Math.Round(value * 100) * num);
            }
            JsonObject updateInfo = new JsonObject { ["player_character_group_list"] = Groups(player), ["player_item_list"] = Replies.Items(player) };
            return Replies.Envelope(master, new JsonObject { ["is_error"] = refused }, updateInfo);
        }

        /// <summary>Ticket items (item_type 7, counted in ticket_num): num of them add their m_item value each to the free tickets.</summary>
        private JsonObject RecoverTickets(PlayerRecord player, int num)
        {
            ItemRecord item = player.Items.Find(i => i.ItemType == TicketItem);
            if (item == null || num <= 0 || !SpendTicketItem(player, num))
            {
                return RecoverReply(player, true);
            }
            player.FreeTicketNum += Int(Row("m_item", item.MItemId), "m_item", "value") * num;
            return RecoverReply(player, false);
        }

        /// <summary>Spends one scenario ticket, the free ticket first, then a ticket item; false when none is left.</summary>
        private bool SpendTicket(PlayerRecord player)
        {
            if (player.FreeTicketNum > 0)
            {
                player.FreeTicketNum--;
                return true;
            }
            return SpendTicketItem(player, 1);
        }

        private bool SpendTicketItem(PlayerRecord player, int num)
        {
            ItemRecord item = player.Items.Find(i => i.ItemType == TicketItem);
            bool spent = item != null && player.SpendItem(TicketItem, item.MItemId, 0, num);
            SyncTickets(player);
            return spent;
        }

        /// <summary>ticket_num is the count of the player's ticket items.</summary>
        private static void SyncTickets(PlayerRecord player)
        {
            player.TicketNum = player.Items.Where(i => i.ItemType == TicketItem).Sum(i => i.Num);
        }

        private JsonObject StoryReply(PlayerRecord player, JsonObject apiInfo, bool withGroups = false)
        {
            apiInfo["is_error"] = false;
            JsonObject updateInfo = new JsonObject
            {
                ["player"] = Replies.Player(player),
                ["current_player_character_group_progress"] = Progress(player.Progress),
                ["player_save_list"] = SaveList(player),
                ["player_ending_list"] = EndingList(player),
                ["m_character_secret_info_list"] = player.Progress.EndingId == TrueEnd ? SecretList(player) : null
            };
            if (withGroups)
            {
                updateInfo["player_character_group_list"] = Groups(player);
            }
            return Replies.Envelope(master, apiInfo, updateInfo);
        }

        private void MakeCurrent(PlayerRecord player, GroupRecord group)
        {
            player.GroupProgress[player.CurrentGroupId] = player.Progress;
            player.Progress = player.GroupProgress.TryGetValue(group.Id, out ProgressRecord kept) ? kept : FreshProgress(group);
            player.GroupProgress.Remove(group.Id);
            player.CurrentGroupId = group.Id;
        }

        private ProgressRecord ProgressOf(PlayerRecord player, int groupId)
        {
            return groupId == player.CurrentGroupId ? player.Progress : player.GroupProgress.TryGetValue(groupId, out ProgressRecord kept) ? kept : new ProgressRecord();
        }

        /// <summary>The group's first chapter group (lowest chapter_group_index), nothing read yet.</summary>
        private ProgressRecord FreshProgress(GroupRecord group)
        {
            CsvTable chapterGroups = master.Get("m_chapter_group");
            string[] first = chapterGroups.Rows.Where(r => chapterGroups.CellInt(r, "m_character_group_id") == group.MCharacterGroupId)
                .OrderBy(r => chapterGroups.CellInt(r, "chapter_group_index")).FirstOrDefault();
            return new ProgressRecord { ChapterGroupId = Int(first, "m_chapter_group", "id") };
        }

        /// <summary>The chapter after that one (0: the first) in the chapter group by chapter_index; -1 after its last (nothing more to read).</summary>
        private int NextChapter(int chapterGroupId, int chapterId)
        {
            CsvTable chapters = master.Get("m_chapter");
            int index = Int(Row("m_chapter", chapterId), "m_chapter", "chapter_index");
            string[] next = chapters.Rows.Where(r => chapters.CellInt(r, "m_chapter_group_id") == chapterGroupId && chapters.CellInt(r, "chapter_index") > index)
                .OrderBy(r => chapters.CellInt(r, "chapter_index")).FirstOrDefault();
            return next == null && chapterId != 0 ? -1 : Int(next, "m_chapter", "id");
        }

        /// <summary>
        /// On to the chapter after the current one; after a chapter group's last chapter, to the
        /// first chapter of the team's next chapter group (chapter_group_index one up), if any.
        /// </summary>
        private void ToNextChapter(ProgressRecord progress)
        {
            progress.ChapterId = NextChapter(progress.ChapterGroupId, progress.ChapterId);
            CsvTable groups = master.Get("m_chapter_group");
            string[] current = Row("m_chapter_group", progress.ChapterGroupId);
            string[] next = groups.Rows.FirstOrDefault(r => groups.CellInt(r, "m_character_group_id") == Int(current, "m_chapter_group", "m_character_group_id")
                && groups.CellInt(r, "chapter_group_index") == Int(current, "m_chapter_group", "chapter_group_index") + 1);
            if (progress.ChapterId == -1 && next != null)
            {
                progress.ChapterGroupId = groups.CellInt(next, "id");
                progress.ChapterId = NextChapter(progress.ChapterGroupId, 0);
            }
        }

        private List<string[]> EndingChapters(int endingId)
        {
            return Rows("m_ending_chapter", "m_ending_id", endingId).OrderBy(r => Int(r, "m_ending_chapter", "index")).ToList();
        }

        /// <summary>Adds favor up to MAX_FAVOR_POINT; true when it went up.</summary>
        private bool AddFavorPoint(CharacterRecord character, int points)
        {
            if (character == null || points <= 0)
            {
                return false;
            }
            int before = character.FavorPoint;
            character.FavorPoint = Math.Min(master.ParameterInt("MAX_FAVOR_POINT", 100), before + points);
            return character.FavorPoint > before;
        }

        private static bool Wears(CharacterRecord character, int materialId)
        {
            return materialId != 0 && (character.BodyMaterialId == materialId || character.FaceMaterialId == materialId || character.MakingMaterialId == materialId);
        }

        /// <summary>The chapter's reward goes to the present box; its m_reward row is the bonus shown.</summary>
        private JsonObject ChapterBonus(PlayerRecord player, int rewardId)
        {
            string[] reward = Row("m_reward", rewardId);
            if (reward == null)
            {
                return null;
            }
            int now = PlayerStore.Now();
            player.Presents.Add(new PresentRecord
            {
                Id = players.NewId(),
                Title = Cell(reward, "m_reward", "name"),
                Body = Cell(reward, "m_reward", "description"),
                CreatedAt = now,
                EndAt = now + 30 * 86400,
                MRewardId = rewardId,
                ImageResourceName = Cell(reward, "m_reward", "image_resource_name"),
                Name = Cell(reward, "m_reward", "name"),
                Num = Int(reward, "m_reward", "num_for_show")
            });
            return new JsonObject
            {
                ["m_reward_id"] = rewardId,
                ["name"] = Cell(reward, "m_reward", "name"),
                ["description"] = Cell(reward, "m_reward", "description"),
                ["image_resource_name"] = Cell(reward, "m_reward", "image_resource_name")
            };
        }

        private JsonObject ScenarioInfo(int scenarioId)
        {
            string[] row = Row("m_scenario", scenarioId);
            if (row == null)
            {
                return null;
            }
            JsonObject info = new JsonObject();
            foreach (string column in new[] { "m_chapter_group_id", "m_chapter_id", "m_scenario_choice_id", "next_m_scenario_id", "m_cg_id", "scenario_type", "m_album_scenario_detail_id", "m_album_music_id", "is_last_scenario" })
            {
                info[column] = Int(row, "m_scenario", column);
            }
            info["m_scenario_id"] = scenarioId;
            info["utage_file_path"] = Cell(row, "m_scenario", "utage_file_path");
            info["utage_file_name"] = Cell(row, "m_scenario", "utage_file_name");
            return info;
        }

        private JsonArray Choices(int scenarioId)
        {
            JsonArray list = new JsonArray();
            foreach (string[] row in Rows("m_scenario_choice_detail", "m_scenario_choice_id", Int(Row("m_scenario", scenarioId), "m_scenario", "m_scenario_choice_id")))
            {
                list.Add(new JsonObject
                {
                    ["m_scenario_choice_detail_id"] = Int(row, "m_scenario_choice_detail", "id"),
                    ["message"] = Cell(row, "m_scenario_choice_detail", "message"),
                    ["favor_point"] = Int(row, "m_scenario_choice_detail", "favor_point"),
                    ["next_m_scenario_id"] = Int(row, "m_scenario_choice_detail", "next_m_scenario_id"),
                    ["m_character_id_favor_up"] = Int(row, "m_scenario_choice_detail", "m_character_id_favor_up")
                });
            }
            return list;
        }

        /// <summary>The checkpoint as the client reads it, its success text once the player passes it; -1 (the final one) has no row.</summary>
        private JsonObject CheckPoint(int checkPointId, PlayerRecord player)
        {
            string[] row = Row("m_check_point", checkPointId);
            int fanNum = Int(row, "m_check_point", "fan_num");
            bool passed = fanNum > 0 && player.CurrentGroup.Characters.Sum(c => c.FanNum) >= fanNum;
            JsonArray keys = new JsonArray();
            foreach (string[] key in Rows("m_check_point_key_material", "m_check_point_id", checkPointId))
            {
                passed |= fanNum == 0 && player.CurrentGroup.Characters.Exists(c => Wears(c, Int(key, "m_check_point_key_material", "m_jacket_material_id")));
                keys.Add(new JsonObject
                {
                    ["m_check_point_key_material_id"] = Int(key, "m_check_point_key_material", "id"),
                    ["m_jacket_material_id"] = Int(key, "m_check_point_key_material", "m_jacket_material_id"),
                    ["up_favor_point"] = Int(key, "m_check_point_key_material", "up_favor_point"),
                    ["is_using"] = 0
                });
            }
            return new JsonObject
            {
                ["m_check_point_id"] = checkPointId,
                ["fan_num"] = fanNum,
                ["description"] = Cell(row, "m_check_point", passed ? "description_success" : "description_fail") ?? string.Empty,
                ["m_check_point_key_material_list"] = keys,
                ["point"] = 0,
                ["m_event_check_point_id"] = 0
            };
        }

        private static JsonObject Progress(ProgressRecord p)
        {
            return new JsonObject
            {
                ["m_chapter_id"] = p.ChapterId,
                ["m_scenario_id"] = p.ScenarioId,
                ["chapter_status"] = p.ChapterStatus,
                ["m_check_point_id"] = p.CheckPointId,
                ["m_ending_id"] = p.EndingId,
                ["m_chapter_group_id"] = p.ChapterGroupId
            };
        }

        private static JsonArray Groups(PlayerRecord player)
        {
            JsonArray list = new JsonArray();
            player.Groups.ForEach(g => list.Add(Replies.Group(g)));
            return list;
        }

        private JsonArray SaveList(PlayerRecord player)
        {
            JsonArray list = new JsonArray();
            foreach (SaveRecord s in player.Saves)
            {
                ProgressRecord progress = s.GroupId == 0 ? new ProgressRecord() : ProgressOf(player, s.GroupId);
                int chapterGroupId = s.GroupId == 0 ? 0 : progress.ChapterGroupId;
                list.Add(new JsonObject
                {
                    ["id"] = s.Id,
                    ["player_character_group_id"] = s.GroupId,
                    ["save_index"] = s.SaveIndex,
                    ["m_chapter_group_id"] = chapterGroupId,
                    ["chapter_group_index"] = Int(Row("m_chapter_group", chapterGroupId), "m_chapter_group", "chapter_group_index"),
                    ["m_ending_id"] = progress.EndingId
                });
            }
            return list;
        }

        private static JsonArray EndingList(PlayerRecord player)
        {
            JsonArray list = new JsonArray();
            foreach (var e in player.Endings)
            {
                list.Add(new JsonObject { ["id"] = e.GroupId, ["m_character_id"] = e.CharacterId, ["m_ending_id"] = e.EndingId, ["player_character_group_id"] = e.GroupId, ["get_at"] = e.GetAt });
            }
            return list;
        }

        /// <summary>The secrets of the current group's characters, each with its scenario and whether it is open.</summary>
        private JsonArray SecretList(PlayerRecord player)
        {
            JsonArray list = new JsonArray();
            CsvTable secrets = master.Get("m_character_secret");
            foreach (string[] row in secrets.Rows.Where(r => player.CurrentGroup.Characters.Exists(c => c.MCharacterId == secrets.CellInt(r, "m_character_id"))))
            {
                int id = secrets.CellInt(row, "id");
                string[] scenario = Row("m_scenario", secrets.CellInt(row, "m_scenario_id"));
                JsonObject info = new JsonObject { ["m_character_secret_id"] = id, ["has_read"] = player.OpenedSecrets.Contains(id) ? 1 : 0 };
                foreach (string column in new[] { "m_character_id", "secret_index", "fan_num", "favor_point", "m_jacket_material_id", "m_scenario_id" })
                {
                    info[column] = secrets.CellInt(row, column);
                }
                foreach (string column in new[] { "image_resource_name", "title", "description" })
                {
                    info[column] = secrets.Cell(row, column);
                }
                info["utage_file_path"] = Cell(scenario, "m_scenario", "utage_file_path");
                info["utage_file_name"] = Cell(scenario, "m_scenario", "utage_file_name");
                info["scenario_type"] = Int(scenario, "m_scenario", "scenario_type");
                list.Add(info);
            }
            return list;
        }

        private string[] Row(string table, int id)
        {
            return master.Get(table).FindRow("id", id.ToString());
        }

        private IEnumerable<string[]> Rows(string table, string column, int value)
        {
            CsvTable rows = master.Get(table);
            return rows.Rows.Where(r => rows.CellInt(r, column) == value).ToList();
        }

        private string Cell(string[] row, string table, string column)
        {
            return row == null ? null : master.Get(table).Cell(row, column);
        }

        private int Int(string[] row, string table, string column)
        {
            return row == null ? 0 : master.Get(table).CellInt(row, column);
        }
    }
}
