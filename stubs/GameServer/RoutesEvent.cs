// Game-server stand-in: the routes of events: info, entry, event scenarios, event jackets, event live battles and ranking.
// An event is open between the start_at and end_at of its m_event row (local time, as the client reads them) on the
// stand-in's clock; an event route for an event that is not open answers API_INFO.event_status 1 and changes nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        // Event banners are shown from this long before an event's start to this long after its end.
        private const int EventBannerMargin = 30 * 24 * 3600;
        // What an event live battle costs (the client's EventLive.battleAp) and gives.
        private const int EventBattleAp = 20;
        private const int EventRankingPageSize = 20;

        /// <summary>Marks the player with that device id as a debug player (the sign-in reply's player.debug_player).</summary>
        public void MarkDebugPlayer(string deviceId)
        {
            lock (apiLock)
            {
                players.ByDeviceId(deviceId).DebugPlayer = true;
            }
        }

        /// <summary>The route's plain effect on the player and its reply; null when the route is not one of these.</summary>
        private JsonObject EventRoute(string path, JsonObject body, PlayerRecord player)
        {
            switch (path)
            {
                case "/api/event/info":
                case "/api/event/entry":
                case "/api/scenario/event_start":
                case "/api/scenario/event_end":
                case "/api/scenario/event_checkpoint":
                case "/api/jacket/event_edit":
                case "/api/live/event_guest_list":
                case "/api/live/event_pk":
                case "/api/rank/event":
                    break;
                default:
                    return null;
            }
            if (player == null)
            {
                return Unknown();
            }
            int eventId = Int(body, "m_event_id");
            CsvTable events = master.Get("m_event");
            string[] eventRow = events.FindRow("id", eventId.ToString());
            if (eventRow == null)
            {
                return EventRefusal(path, body, eventId, player, "unknown_event", "no m_event row has this id");
            }
            if (path == "/api/rank/event")
            {
                // The ranking stays readable after the event's end.
                return EventRanking(eventId, Int(body, "pageNo"), player);
            }
            int now = PlayerStore.Now();
            if (now < EventTime(events.Cell(eventRow, "start_at")) || now > EventTime(events.Cell(eventRow, "end_at")))
            {
                return Replies.Envelope(master, new JsonObject { ["event_status"] = 1, ["is_error"] = false });
            }
            if (path == "/api/event/entry")
            {
                return EventEntry(eventId, Int(body, "m_event_character_id"), player);
            }
            EventCharacterRecord current = player.EventCharacters.Find(c => c.EventId == eventId && c.IsCurrent);
            if (path == "/api/event/info")
            {
                return current == null
                    ? Replies.Envelope(master, new JsonObject { ["event_status"] = 2, ["is_error"] = false })
                    : EventReply(eventId, player, new JsonObject());
            }
            if (current == null)
            {
                return EventRefusal(path, body, eventId, player, "not_entered", "the player has not entered this event");
            }
            switch (path)
            {
                case "/api/scenario/event_start":
                    return EventScenarioStart(eventId, player, current);
                case "/api/scenario/event_end":
                    return EventScenarioEnd(eventId, Int(body, "m_scenario_id"), player, current);
                case "/api/scenario/event_checkpoint":
                    return EventCheckpoint(eventId, Int(body, "m_event_check_point_id"), player, current);
                case "/api/jacket/event_edit":
                    return EventJacketEdit(eventId, body, player);
                case "/api/live/event_guest_list":
                    return EventGuestList(eventId, player);
                default:
                    return EventBattle(eventId, Int(body, "guest_player_id"), player, current);
            }
        }

        /// <summary>
        /// The refusal of a shared check (no such event, not entered): in is_error, with what the route's logic reads either way,
        /// where that logic reads it (event start, jacket edit, live battle, ranking); a fault for the others, whose logic reads none.
        /// </summary>
        private JsonObject EventRefusal(string path, JsonObject body, int eventId, PlayerRecord player, string code, string reason)
        {
            switch (path)
            {
                case "/api/rank/event":
                    return Replies.Refusal(EventRanking(eventId, Int(body, "pageNo"), player));
                case "/api/live/event_pk":
                    return BattleRefusal(eventId, player);
                case "/api/scenario/event_start":
                case "/api/jacket/event_edit":
                    return Replies.Refusal(EventReply(eventId, player, new JsonObject()));
                default:
                    return Replies.Error(master, code, reason);
            }
        }

        /// <summary>What these jobs add to the sign-in reply.</summary>
        private void EventSignIn(JsonObject reply, PlayerRecord player)
        {
            JsonObject updateInfo = (JsonObject)reply["UPDATE_INFO"];
            updateInfo["player"]["debug_player"] = player.DebugPlayer ? 1 : 0;
            JsonArray informations = updateInfo["information_list"] as JsonArray;
            if (informations == null)
            {
                informations = new JsonArray();
                updateInfo["information_list"] = informations;
            }
            // The banners of the events near the stand-in's time, the earliest first.
            CsvTable events = master.Get("m_event");
            int now = PlayerStore.Now();
            foreach (string[] row in events.Rows.OrderBy(r => EventTime(events.Cell(r, "start_at"))))
            {
                int start = EventTime(events.Cell(row, "start_at"));
                int end = EventTime(events.Cell(row, "end_at"));
                if (now < start - EventBannerMargin || now > end + EventBannerMargin)
                {
                    continue;
                }
                informations.Add(new JsonObject
                {
                    // The same id at every sign-in (the client keys PlayerPrefs by it): the m_event id.
                    ["id"] = events.CellInt(row, "id"),
                    ["title"] = events.Cell(row, "title"),
                    ["url"] = string.Empty,
                    ["start_at"] = start - EventBannerMargin,
                    ["end_at"] = end + EventBannerMargin,
                    ["information_type"] = 2,
                    ["image_resource_name"] = events.Cell(row, "image_resource_name"),
                    ["relation_data_id"] = events.CellInt(row, "id"),
                    ["is_external_links"] = 0,
                    ["is_display_popup"] = 0,
                    ["is_review"] = 0,
                    ["order_no"] = informations.Count + 1
                });
            }
        }

        private static int EventTime(string text)
        {
            DateTime time;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out time)
                ? (int)new DateTimeOffset(time).ToUnixTimeSeconds() : 0;
        }

        /// <summary>Enters the event with one of its characters (m_event_character_entry), which becomes the current one.</summary>
        private JsonObject EventEntry(int eventId, int characterId, PlayerRecord player)
        {
            CsvTable entries = master.Get("m_event_character_entry");
            string[] characterRow = master.Get("m_event_character").FindRow("id", characterId.ToString());
            if (characterRow == null || !entries.Rows.Exists(r => entries.CellInt(r, "m_event_id") == eventId && entries.CellInt(r, "m_event_character_id") == characterId))
            {
                return Replies.Error(master, "invalid_event_character", "the character is not entered in this event");
            }
            EventCharacterRecord character = player.EventCharacters.Find(c => c.EventId == eventId && c.MEventCharacterId == characterId);
            if (character == null)
            {
                CsvTable characters = master.Get("m_event_character");
                character = new EventCharacterRecord
                {
                    Id = players.NewId(),
                    EventId = eventId,
                    MEventCharacterId = characterId,
                    ChapterIndex = 1,
                    BodyMaterialId = characters.CellInt(characterRow, "body_m_jacket_material_id"),
                    FaceMaterialId = characters.CellInt(characterRow, "face_m_jacket_material_id"),
                    MakingMaterialId = characters.CellInt(characterRow, "making_m_jacket_material_id"),
                    BackgroundMaterialId = characters.CellInt(characterRow, "background_m_jacket_material_id"),
                    LogoMaterialId = characters.CellInt(characterRow, "logo_m_jacket_material_id"),
                    EffectMaterialId = characters.CellInt(characterRow, "effect_m_jacket_material_id")
                };
                player.EventCharacters.Add(character);
            }
            foreach (EventCharacterRecord c in player.EventCharacters.Where(c => c.EventId == eventId))
            {
                c.IsCurrent = c == character;
            }
            return EventReply(eventId, player, new JsonObject());
        }

        /// <summary>
        /// Starts the current chapter (one ticket, free ones first, when it is not begun yet) and answers its scenario;
        /// at a checkpoint answers the checkpoint instead. A refusal holds the progress, as a reply does.
        /// </summary>
        private JsonObject EventScenarioStart(int eventId, PlayerRecord player, EventCharacterRecord character)
        {
            JsonObject apiInfo = new JsonObject();
            if (character.CheckPointId != 0)
            {
                apiInfo["event_scenario_check_point"] = EventCheckpointInfo(character);
                return EventReply(eventId, player, apiInfo);
            }
            if (character.HasFinished)
            {
                return EventReply(eventId, player, apiInfo);
            }
            string[] chapter = EventChapter(eventId, character.MEventCharacterId, character.ChapterIndex);
            if (chapter == null)
            {
                return Replies.Refusal(EventReply(eventId, player, apiInfo));
            }
            if (character.ChapterStatus == 0)
            {
                if (!SpendTicket(player))
                {
                    return Replies.Refusal(EventReply(eventId, player, apiInfo));
                }
                character.ChapterStatus = 1;
                character.ScenarioId = master.Get("m_event_chapter").CellInt(chapter, "m_scenario_id");
            }
            apiInfo["current_scenario_info"] = EventScenarioInfo(character.ScenarioId);
            return EventReply(eventId, player, apiInfo);
        }

        /// <summary>
        /// The scenario read: the next scenario of the chapter, else the chapter's checkpoint, else the next chapter
        /// (or, after the last one, the character's story finished).
        /// </summary>
        private JsonObject EventScenarioEnd(int eventId, int scenarioId, PlayerRecord player, EventCharacterRecord character)
        {
            if (character.ChapterStatus != 1 || scenarioId != character.ScenarioId)
            {
                return Replies.Error(master, "invalid_scenario", "this is not the scenario the event character is reading");
            }
            JsonObject apiInfo = new JsonObject();
            CsvTable scenarios = master.Get("m_scenario");
            int next = scenarios.CellInt(scenarios.FindRow("id", scenarioId.ToString()), "next_m_scenario_id");
            if (next != 0)
            {
                character.ScenarioId = next;
                apiInfo["current_scenario_info"] = EventScenarioInfo(next);
                return EventReply(eventId, player, apiInfo);
            }
            CsvTable chapters = master.Get("m_event_chapter");
            int checkPointId = chapters.CellInt(EventChapter(eventId, character.MEventCharacterId, character.ChapterIndex), "m_event_check_point_id");
            character.ChapterStatus = 2;
            if (checkPointId != 0)
            {
                character.CheckPointId = checkPointId;
                apiInfo["event_scenario_check_point"] = EventCheckpointInfo(character);
            }
            else
            {
                NextEventChapter(eventId, character);
            }
            return EventReply(eventId, player, apiInfo);
        }

        /// <summary>Passes the checkpoint the character stands at when its goal is met: enough event points, or the key material worn.</summary>
        private JsonObject EventCheckpoint(int eventId, int checkPointId, PlayerRecord player, EventCharacterRecord character)
        {
            if (checkPointId == 0 || checkPointId != character.CheckPointId)
            {
                return Replies.Error(master, "invalid_check_point", "the event character is not at this checkpoint");
            }
            CsvTable checkPoints = master.Get("m_event_check_point");
            int point = checkPoints.CellInt(checkPoints.FindRow("id", checkPointId.ToString()), "point");
            CsvTable keys = master.Get("m_event_check_point_material");
            bool passed = point > 0
                ? character.Point >= point
                : keys.Rows.Exists(r => keys.CellInt(r, "m_event_check_point_id") == checkPointId && character.Wears(keys.CellInt(r, "m_jacket_material_id")));
            if (!passed)
            {
                return Replies.Error(master, "check_point_not_cleared", "the checkpoint's goal is not met");
            }
            character.CheckPointId = 0;
            NextEventChapter(eventId, character);
            return EventReply(eventId, player, new JsonObject());
        }

        private void NextEventChapter(int eventId, EventCharacterRecord character)
        {
            character.ScenarioId = 0;
            character.ChapterStatus = 0;
            if (EventChapter(eventId, character.MEventCharacterId, character.ChapterIndex + 1) == null)
            {
                character.HasFinished = true;
            }
            else
            {
                character.ChapterIndex++;
            }
        }

        /// <summary>
        /// Stores the event character's six parts; each must be a material of its slot's type the character has or the player holds.
        /// A refusal (the top-level is_error, which the client reads) holds the event characters, as a reply does.
        /// </summary>
        private JsonObject EventJacketEdit(int eventId, JsonObject body, PlayerRecord player)
        {
            // event_character_id is the id of the player's event character record (the client's EventCharacter.id).
            EventCharacterRecord character = player.EventCharacters.Find(c => c.EventId == eventId && c.Id == Int(body, "event_character_id"));
            if (character == null)
            {
                return Replies.Refusal(EventReply(eventId, player, new JsonObject()));
            }
            string[] slots = { "body", "face", "making", "background", "logo", "effect" };
            int[] types = { 5, 4, 3, 6, 1, 2 };
            int[] worn = character.Parts();
            int[] parts = new int[slots.Length];
            CsvTable materials = master.Get("m_jacket_material");
            for (int i = 0; i < slots.Length; i++)
            {
                parts[i] = Int(body, slots[i] + "_m_jacket_material_id");
                string[] row = materials.FindRow("id", parts[i].ToString());
                bool optional = i >= 2 && parts[i] == 0;
                bool held = parts[i] == worn[i] || player.Items.Exists(item => item.MJacketMaterialId == parts[i] && item.Num > 0);
                if (!optional && (row == null || materials.CellInt(row, "type") != types[i] || !held))
                {
                    return Replies.Refusal(EventReply(eventId, player, new JsonObject()));
                }
            }
            character.SetParts(parts);
            return EventReply(eventId, player, new JsonObject { ["is_error"] = false });
        }

        /// <summary>The other players entered in the event, each with their current event character.</summary>
        private JsonObject EventGuestList(int eventId, PlayerRecord player)
        {
            JsonArray guests = new JsonArray();
            foreach (PlayerRecord other in players.All)
            {
                EventCharacterRecord character = other.EventCharacters.Find(c => c.EventId == eventId && c.IsCurrent);
                if (other != player && character != null)
                {
                    guests.Add(EventPlayerEntry(other, character, new JsonObject { ["player_id"] = other.Id }));
                }
            }
            return EventReply(eventId, player, new JsonObject(), new JsonObject { ["event_guest_player_list"] = guests });
        }

        /// <summary>
        /// A battle against an entered player for EventBattleAp AP: the higher jacket point wins (a tie to the player);
        /// a win gives 10 event points and 100 money, a loss 5 and 50.
        /// </summary>
        private JsonObject EventBattle(int eventId, int guestId, PlayerRecord player, EventCharacterRecord character)
        {
            PlayerRecord guest = players.All.FirstOrDefault(p => p.Id == guestId && p != player);
            EventCharacterRecord rival = guest == null ? null : guest.EventCharacters.Find(c => c.EventId == eventId && c.IsCurrent);
            if (rival == null || !player.SpendAp(EventBattleAp, master.ParameterInt("MAX_AP_VALUE", 100)))
            {
                return BattleRefusal(eventId, player);
            }
            bool win = JacketPoint(character) >= JacketPoint(rival);
            int points = win ? 10 : 5;
            int money = win ? 100 : 50;
            character.Point += points;
            character.LiveNum++;
            character.SuccessedLiveNum += win ? 1 : 0;
            character.SuccessiveLiveNum = win ? character.SuccessiveLiveNum + 1 : 0;
            player.Money += money;
            JsonObject apiInfo = new JsonObject
            {
                ["is_error"] = false,
                ["is_win"] = win,
                ["add_point"] = points,
                ["up_point"] = points,
                ["add_money"] = money,
                ["get_money"] = money
            };
            return EventReply(eventId, player, apiInfo, new JsonObject { ["player"] = Replies.Player(player) });
        }

        /// <summary>A refused battle: API_INFO.is_error with the player, the event characters and own ranking, which the client's logic reads either way.</summary>
        private JsonObject BattleRefusal(int eventId, PlayerRecord player)
        {
            return Replies.Refusal(EventReply(eventId, player, new JsonObject(), new JsonObject { ["player"] = Replies.Player(player) }));
        }

        /// <summary>The players entered in the event by their event points, in pages of EventRankingPageSize (pageNo from 1).</summary>
        private JsonObject EventRanking(int eventId, int page, PlayerRecord player)
        {
            List<(PlayerRecord player, int points)> ranked = EventStandings(eventId);
            int totalPages = (ranked.Count + EventRankingPageSize - 1) / EventRankingPageSize;
            page = Math.Max(page, 1);
            JsonArray list = new JsonArray();
            for (int i = (page - 1) * EventRankingPageSize; i < Math.Min(ranked.Count, page * EventRankingPageSize); i++)
            {
                list.Add(EventRankingEntry(eventId, ranked[i].player, i + 1, ranked[i].points));
            }
            JsonObject updateInfo = new JsonObject
            {
                ["event_ranking_total_page"] = totalPages,
                ["event_ranking_list"] = list
            };
            return EventReply(eventId, player, new JsonObject { ["is_error"] = false }, updateInfo);
        }

        private List<(PlayerRecord player, int points)> EventStandings(int eventId)
        {
            return players.All
                .Where(p => p.EventCharacters.Exists(c => c.EventId == eventId))
                .Select(p => (p, p.EventCharacters.Where(c => c.EventId == eventId).Sum(c => c.Point)))
                .OrderByDescending(r => r.Item2).ThenBy(r => r.p.Id)
                .ToList();
        }

        private JsonObject EventRankingEntry(int eventId, PlayerRecord player, int rank, int totalPoints)
        {
            EventCharacterRecord character = player.EventCharacters.Find(c => c.EventId == eventId && c.IsCurrent);
            return EventPlayerEntry(player, character, new JsonObject { ["rank"] = rank, ["total_point"] = totalPoints, ["player_id"] = player.Id });
        }

        private JsonObject EventPlayerEntry(PlayerRecord player, EventCharacterRecord character, JsonObject entry)
        {
            int[] parts = character.Parts();
            entry["player_name"] = player.LastName + " " + player.FirstName;
            entry["m_event_character_id"] = character.MEventCharacterId;
            entry["body_m_jacket_material_id"] = parts[0];
            entry["face_m_jacket_material_id"] = parts[1];
            entry["making_m_jacket_material_id"] = parts[2];
            entry["background_m_jacket_material_id"] = parts[3];
            entry["logo_m_jacket_material_id"] = parts[4];
            entry["effect_m_jacket_material_id"] = parts[5];
            entry["point"] = character.Point;
            entry["jacket_point"] = JacketPoint(character);
            return entry;
        }

        /// <summary>An open event's reply: event_status 0 with the player's event characters, progress and own ranking.</summary>
        private JsonObject EventReply(int eventId, PlayerRecord player, JsonObject apiInfo, JsonObject updateInfo = null)
        {
            apiInfo["event_status"] = 0;
            updateInfo = updateInfo ?? new JsonObject();
            JsonArray list = new JsonArray();
            foreach (EventCharacterRecord c in player.EventCharacters.Where(c => c.EventId == eventId))
            {
                list.Add(new JsonObject
                {
                    ["id"] = c.Id,
                    ["m_event_character_id"] = c.MEventCharacterId,
                    ["live_num"] = c.LiveNum,
                    ["successed_live_num"] = c.SuccessedLiveNum,
                    ["successive_live_num"] = c.SuccessiveLiveNum,
                    ["body_m_jacket_material_id"] = c.BodyMaterialId,
                    ["face_m_jacket_material_id"] = c.FaceMaterialId,
                    ["making_m_jacket_material_id"] = c.MakingMaterialId,
                    ["background_m_jacket_material_id"] = c.BackgroundMaterialId,
                    ["logo_m_jacket_material_id"] = c.LogoMaterialId,
                    ["effect_m_jacket_material_id"] = c.EffectMaterialId,
                    ["fever_end_at"] = 0,
                    ["has_finished"] = c.HasFinished ? 1 : 0,
                    ["is_current"] = c.IsCurrent ? 1 : 0,
                    ["point"] = c.Point,
                    ["jacket_point"] = JacketPoint(c)
                });
            }
            updateInfo["event_character_list"] = list;
            EventCharacterRecord current = player.EventCharacters.Find(c => c.EventId == eventId && c.IsCurrent);
            if (current != null)
            {
                CsvTable chapters = master.Get("m_event_chapter");
                string[] chapter = EventChapter(eventId, current.MEventCharacterId, current.ChapterIndex);
                updateInfo["current_event_character_progress"] = new JsonObject
                {
                    ["m_event_character_id"] = current.MEventCharacterId,
                    ["m_event_chapter_id"] = chapter == null ? 0 : chapters.CellInt(chapter, "id"),
                    ["m_event_chapter_index"] = current.ChapterIndex,
                    ["m_scenario_id"] = current.ScenarioId,
                    ["m_check_point_id"] = current.CheckPointId,
                    // 2 once the character's story is finished (the client then shows the event My Page).
                    ["event_status"] = current.HasFinished ? 2 : 0,
                    ["event_ending_type"] = 0,
                    ["chapter_status"] = current.ChapterStatus
                };
                List<(PlayerRecord player, int points)> standings = EventStandings(eventId);
                int rank = standings.FindIndex(r => r.player == player);
                updateInfo["oneself_event_ranking_info"] = EventRankingEntry(eventId, player, rank + 1, standings[rank].points);
            }
            return Replies.Envelope(master, apiInfo, updateInfo);
        }

        private string[] EventChapter(int eventId, int characterId, int index)
        {
            CsvTable chapters = master.Get("m_event_chapter");
            return chapters.Rows.Find(r => chapters.CellInt(r, "m_event_id") == eventId && chapters.CellInt(r, "m_event_character_id") == characterId
                && chapters.CellInt(r, "index") == index);
        }

        private JsonObject EventScenarioInfo(int scenarioId)
        {
            CsvTable scenarios = master.Get("m_scenario");
            string[] row = scenarios.FindRow("id", scenarioId.ToString());
            return new JsonObject
            {
                ["m_scenario_id"] = scenarioId,
                ["m_chapter_group_id"] = scenarios.CellInt(row, "m_chapter_group_id"),
                ["m_chapter_id"] = scenarios.CellInt(row, "m_chapter_id"),
                ["utage_file_path"] = scenarios.Cell(row, "utage_file_path"),
                ["utage_file_name"] = scenarios.Cell(row, "utage_file_name"),
                ["m_scenario_choice_id"] = scenarios.CellInt(row, "m_scenario_choice_id"),
                ["next_m_scenario_id"] = scenarios.CellInt(row, "next_m_scenario_id"),
                ["m_cg_id"] = scenarios.CellInt(row, "m_cg_id"),
                ["scenario_type"] = scenarios.CellInt(row, "scenario_type"),
                ["m_album_scenario_detail_id"] = scenarios.CellInt(row, "m_album_scenario_detail_id"),
                ["m_album_music_id"] = scenarios.CellInt(row, "m_album_music_id"),
                ["is_last_scenario"] = scenarios.CellInt(row, "is_last_scenario")
            };
        }

        private JsonObject EventCheckpointInfo(EventCharacterRecord character)
        {
            CsvTable checkPoints = master.Get("m_event_check_point");
            string[] row = checkPoints.FindRow("id", character.CheckPointId.ToString());
            int point = checkPoints.CellInt(row, "point");
            bool met = point > 0 && character.Point >= point;
            CsvTable keys = master.Get("m_event_check_point_material");
            JsonArray materials = new JsonArray();
            foreach (string[] key in keys.Rows.Where(r => keys.CellInt(r, "m_event_check_point_id") == character.CheckPointId))
            {
                int materialId = keys.CellInt(key, "m_jacket_material_id");
                met |= character.Wears(materialId);
                materials.Add(new JsonObject
                {
                    ["m_event_check_point_material_id"] = keys.CellInt(key, "id"),
                    ["m_jacket_material_id"] = materialId,
                    ["is_using"] = character.Wears(materialId) ? 1 : 0
                });
            }
            return new JsonObject
            {
                ["m_event_check_point_id"] = character.CheckPointId,
                ["point"] = point,
                ["description"] = checkPoints.Cell(row, met ? "description_success" : "description_fail"),
                ["m_check_point_key_material_list"] = materials
            };
        }

        /// <summary>The sum of the jacket_point of the materials the event character wears.</summary>
        private int JacketPoint(EventCharacterRecord character)
        {
            CsvTable materials = master.Get("m_jacket_material");
            return character.Parts().Sum(id => materials.CellInt(materials.FindRow("id", id.ToString()) ?? new string[0], "jacket_point"));
        }
    }

    internal sealed partial class PlayerRecord
    {
        public bool DebugPlayer;

        /// <summary>The characters the player entered events with, each with its story progress and event points.</summary>
        public List<EventCharacterRecord> EventCharacters = new List<EventCharacterRecord>();
    }

    internal sealed class EventCharacterRecord
    {
        public int Id;
        public int EventId;
        public int MEventCharacterId;
        public bool IsCurrent;
        public bool HasFinished;
        public int Point;
        public int LiveNum;
        public int SuccessedLiveNum;
        public int SuccessiveLiveNum;
        public int BodyMaterialId;
        public int FaceMaterialId;
        public int MakingMaterialId;
        public int BackgroundMaterialId;
        public int LogoMaterialId;
        public int EffectMaterialId;
        // Story progress: the chapter (m_event_chapter index), its status (0 not begun, 1 reading, 2 read),
        // the scenario being read and the checkpoint the character stands at.
        public int ChapterIndex;
        public int ChapterStatus;
        public int ScenarioId;
        public int CheckPointId;

        /// <summary>body, face, making, background, logo, effect.</summary>
        public int[] Parts()
        {
            return new[] { BodyMaterialId, FaceMaterialId, MakingMaterialId, BackgroundMaterialId, LogoMaterialId, EffectMaterialId };
        }

        public void SetParts(int[] parts)
        {
            BodyMaterialId = parts[0];
            FaceMaterialId = parts[1];
            MakingMaterialId = parts[2];
            BackgroundMaterialId = parts[3];
            LogoMaterialId = parts[4];
            EffectMaterialId = parts[5];
        }

        public bool Wears(int materialId)
        {
            return materialId != 0 && Array.IndexOf(Parts(), materialId) >= 0;
        }
    }
}
