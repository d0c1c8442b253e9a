// Game-server stand-in: the routes of jacket editing, material selling, snapshot deletion, storage expansion,
// and the prologue's album rows a new player starts with.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    internal sealed partial class PlayerRecord
    {
        /// <summary>Whether the first sign-in has opened the prologue's album rows.</summary>
        public bool PrologueOpened;

        /// <summary>The album rows the player has opened (player_album_scenario_info_list, _cg_info_list, _music_list rows).</summary>
        public List<JsonObject> AlbumScenarios = new List<JsonObject>();
        public List<JsonObject> AlbumCgs = new List<JsonObject>();
        public List<JsonObject> AlbumMusics = new List<JsonObject>();
    }

    public sealed partial class GameServerStandIn
    {
        // m_jacket_material.type of each slot: character parts, then the group's scene parts.
        private const int LogoType = 1, EffectType = 2, MakeType = 3, FaceType = 4, BodyType = 5, BackgroundType = 6;

        // The scenario file the sign-up plays (the client's NameEntry and ProloguePage): every player has read it.
        private const string PrologueFile = "ut_c00_prlg";

        /// <summary>The route's plain effect on the player and its reply; null when the route is not one of these.</summary>
        private JsonObject JacketRoute(string path, JsonObject body, PlayerRecord player)
        {
            switch (path)
            {
                case "/api/jacket/edit":
                    return player == null ? Unknown() : EditJacket(body, player);
                case "/api/jacketmaterial/sell":
                    return player == null ? Unknown() : SellMaterial(body, player);
                case "/api/jacketsnap/del":
                    return player == null ? Unknown() : DeleteSnapshot(body, player);
                case "/api/player/add_space":
                    return player == null ? Unknown() : AddSpace(body, player);
                default:
                    return null;
            }
        }

        /// <summary>What these jobs add to the sign-in reply.</summary>
        private void JacketSignIn(JsonObject reply, PlayerRecord player)
        {
            if (!player.PrologueOpened)
            {
                OpenPrologueAlbum(player);
            }
            JsonObject updateInfo = (JsonObject)reply["UPDATE_INFO"];
            AddRows(updateInfo, "player_album_scenario_info_list", player.AlbumScenarios);
            AddRows(updateInfo, "player_album_cg_info_list", player.AlbumCgs);
            AddRows(updateInfo, "player_album_music_list", player.AlbumMusics);
        }

        private static void AddRows(JsonObject updateInfo, string list, List<JsonObject> rows)
        {
            JsonArray array = updateInfo[list] as JsonArray;
            if (array == null)
            {
                updateInfo[list] = array = new JsonArray();
            }
            rows.ForEach(r => array.Add(r.DeepClone()));
        }

        /// <summary>
        /// The album rows of the prologue, which the sign-up plays: the m_scenario rows of that
        /// file open their album scenario detail, CG and music.
        /// </summary>
        private void OpenPrologueAlbum(PlayerRecord player)
        {
            player.PrologueOpened = true;
            int characterId = player.CurrentGroup == null ? 0 : player.CurrentGroup.LeftCharacterId;
            CsvTable scenarios = master.Get("m_scenario");
            CsvTable details = master.Get("m_album_scenario_detail");
            CsvTable cgs = master.Get("m_cg");
            foreach (string[] row in scenarios.Rows)
            {
                if (scenarios.Cell(row, "utage_file_path") != PrologueFile)
                {
                    continue;
                }
                string[] detail = details.FindRow("id", scenarios.Cell(row, "m_album_scenario_detail_id"));
                if (detail != null)
                {
                    player.AlbumScenarios.Add(new JsonObject
                    {
                        ["id"] = players.NewId(),
                        ["m_character_id"] = characterId,
                        ["m_album_scenario_id"] = details.CellInt(detail, "m_album_scenario_id"),
                        ["m_album_scenario_detail_id"] = details.CellInt(detail, "id"),
                        ["get_at"] = player.CreatedAt
                    });
                }
                string[] cg = cgs.FindRow("id", scenarios.Cell(row, "m_cg_id"));
                if (cg != null)
                {
                    player.AlbumCgs.Add(new JsonObject
                    {
                        ["id"] = players.NewId(),
                        ["m_character_id"] = cgs.CellInt(cg, "m_character_id"),
                        ["m_cg_id"] = cgs.CellInt(cg, "id"),
                        ["get_at"] = player.CreatedAt
                    });
                }
                int musicId = scenarios.CellInt(row, "m_album_music_id");
                if (master.Get("m_album_music").FindRow("id", musicId.ToString()) != null)
                {
                    player.AlbumMusics.Add(new JsonObject
                    {
                        ["id"] = players.NewId(),
                        ["m_character_id"] = characterId,
                        ["m_album_music_id"] = musicId
                    });
                }
            }
        }

        private string[] Material(int materialId)
        {
            return materialId == 0 ? null : master.Get("m_jacket_material").FindRow("id", materialId.ToString());
        }

        private static int Owned(PlayerRecord player, int materialId)
        {
            int num = 0;
            player.Items.FindAll(i => i.MItemId == 0 && i.MJacketMaterialId == materialId).ForEach(i => num += i.Num);
            return num;
        }

        /// <summary>
        /// Puts the sent parts on the group's two characters and its scene: each part a material of
        /// its slot's type, for that character or for anyone, and owned in as many copies as all
        /// groups wear (a character's own default part, and a face its favor has opened, need none).
        /// </summary>
        private JsonObject EditJacket(JsonObject body, PlayerRecord player)
        {
            GroupRecord group = player.Groups.Find(g => g.Id == Int(body, "player_character_group_id"));
            CharacterRecord c1 = group?.Characters.Find(c => c.Id == Int(body, "player_character_id1"));
            CharacterRecord c2 = group?.Characters.Find(c => c.Id == Int(body, "player_character_id2"));
            int left = Int(body, "left_m_character_id");
            int before = Int(body, "before_m_character_id");
            if (c1 == null || c2 == null || c1 == c2 || left != c1.MCharacterId || (before != c1.MCharacterId && before != c2.MCharacterId))
            {
                return Replies.Error(master, "invalid_group", "not this player's group and characters");
            }
            int[] parts1 = { Int(body, "character_1_body_m_jacket_material_id"), Int(body, "character_1_face_m_jacket_material_id"), Int(body, "character_1_making_m_jacket_material_id") };
            int[] parts2 = { Int(body, "character_2_body_m_jacket_material_id"), Int(body, "character_2_face_m_jacket_material_id"), Int(body, "character_2_making_m_jacket_material_id") };
            int[] scene = { Int(body, "background_m_jacket_material_id"), Int(body, "logo_m_jacket_material_id"), Int(body, "effect_m_jacket_material_id") };
            int[] partTypes = { BodyType, FaceType, MakeType };
            int[] sceneTypes = { BackgroundType, LogoType, EffectType };

            // What every group would wear after this edit, less the parts that need no copy.
            Dictionary<int, int> uses = Uses(player, group);
            for (int i = 0; i < 3; i++)
            {
                if (!Fits(parts1[i], partTypes[i], c1.MCharacterId, false) || !Fits(parts2[i], partTypes[i], c2.MCharacterId, false)
                    || !Fits(scene[i], sceneTypes[i], 0, true))
                {
                    return Replies.Error(master, "invalid_material", "a part is not a material of its slot");
                }
            }
            Use(uses, c1, parts1);
            Use(uses, c2, parts2);
            UseScene(uses, group, scene);
            foreach (KeyValuePair<int, int> use in uses)
            {
                if (Owned(player, use.Key) < use.Value)
                {
                    return Replies.Error(master, "material_shortage", "material " + use.Key + " is not owned in enough copies");
                }
            }

            c1.BodyMaterialId = parts1[0];
            c1.FaceMaterialId = parts1[1];
            c1.MakingMaterialId = parts1[2];
            c2.BodyMaterialId = parts2[0];
            c2.FaceMaterialId = parts2[1];
            c2.MakingMaterialId = parts2[2];
            group.BackgroundMaterialId = scene[0];
            group.LogoMaterialId = scene[1];
            group.EffectMaterialId = scene[2];
            group.LeftCharacterId = left;
            group.BeforeCharacterId = before;
            // Jacket points as the client sums them: a character's three parts, the group's all parts.
            group.JacketPoint = 0;
            foreach (CharacterRecord c in group.Characters)
            {
                c.CharacterJacketPoint = Point(c.BodyMaterialId) + Point(c.FaceMaterialId) + Point(c.MakingMaterialId);
                group.JacketPoint += c.CharacterJacketPoint;
            }
            group.JacketPoint += Point(group.BackgroundMaterialId) + Point(group.LogoMaterialId) + Point(group.EffectMaterialId);

            JsonArray groups = new JsonArray();
            player.Groups.ForEach(g => groups.Add(Replies.Group(g)));
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, new JsonObject { ["player_character_group_list"] = groups });
        }

        /// <summary>A material of that type for that character (or for anyone); 0 only where the slot may be empty.</summary>
        private bool Fits(int materialId, int type, int characterId, bool mayBeEmpty)
        {
            if (materialId == 0)
            {
                return mayBeEmpty;
            }
            string[] row = Material(materialId);
            CsvTable materials = master.Get("m_jacket_material");
            int only = row == null ? -1 : materials.CellInt(row, "only_m_character_id");
            return row != null && materials.CellInt(row, "type") == type && (only == 0 || only == characterId);
        }

        /// <summary>The copies that every group but that one wears, less the parts that need no copy.</summary>
        private Dictionary<int, int> Uses(PlayerRecord player, GroupRecord except)
        {
            Dictionary<int, int> uses = new Dictionary<int, int>();
            foreach (GroupRecord g in player.Groups)
            {
                if (g != except)
                {
                    foreach (CharacterRecord c in g.Characters)
                    {
                        Use(uses, c, new[] { c.BodyMaterialId, c.FaceMaterialId, c.MakingMaterialId });
                    }
                    UseScene(uses, g, new[] { g.BackgroundMaterialId, g.LogoMaterialId, g.EffectMaterialId });
                }
            }
            return uses;
        }

        /// <summary>Counts a group's scene parts, less its own m_character_group defaults.</summary>
        private void UseScene(Dictionary<int, int> uses, GroupRecord group, int[] scene)
        {
            CsvTable groups = master.Get("m_character_group");
            string[] row = groups.FindRow("id", group.MCharacterGroupId.ToString());
            string[] slots = { "background_m_jacket_material_id", "logo_m_jacket_material_id", "effect_m_jacket_material_id" };
            Use(uses, null, Array.FindAll(scene, id => row == null || Array.Find(slots, slot => groups.CellInt(row, slot) == id) == null));
        }

        /// <summary>Counts the parts one wearer puts on, less its default parts and its favor-opened faces.</summary>
        private void Use(Dictionary<int, int> uses, CharacterRecord wearer, int[] parts)
        {
            foreach (int id in parts)
            {
                if (id == 0 || (wearer != null && Free(wearer, id)))
                {
                    continue;
                }
                uses[id] = uses.TryGetValue(id, out int n) ? n + 1 : 1;
            }
        }

        private bool Free(CharacterRecord wearer, int materialId)
        {
            CsvTable characters = master.Get("m_character");
            string[] row = characters.FindRow("id", wearer.MCharacterId.ToString());
            foreach (string slot in new[] { "body_m_jacket_material_id", "face_m_jacket_material_id", "making_m_jacket_material_id" })
            {
                if (row != null && characters.CellInt(row, slot) == materialId)
                {
                    return true;
                }
            }
            CsvTable favor = master.Get("m_face_favor");
            foreach (string[] f in favor.Rows)
            {
                if (favor.CellInt(f, "m_jacket_material_id") == materialId && favor.CellInt(f, "m_character_id") == wearer.MCharacterId
                    && favor.CellInt(f, "favor_point") <= wearer.FavorPoint)
                {
                    return true;
                }
            }
            return false;
        }

        private int Point(int materialId)
        {
            string[] row = Material(materialId);
            return row == null ? 0 : master.Get("m_jacket_material").CellInt(row, "jacket_point");
        }

        /// <summary>
        /// Sells num of a material for its m_jacket_material.sell_price each; refused when the
        /// player has fewer, or would keep fewer than the groups wear.
        /// </summary>
        private JsonObject SellMaterial(JsonObject body, PlayerRecord player)
        {
            int num = Int(body, "num");
            ItemRecord item = player.Items.Find(i => i.Id == Int(body, "player_item_id"));
            string[] row = item == null || item.MItemId != 0 ? null : Material(item.MJacketMaterialId);
            if (row == null || num <= 0 || item.Num < num)
            {
                return Replies.Error(master, "item_shortage", "no such material to sell");
            }
            Uses(player, null).TryGetValue(item.MJacketMaterialId, out int worn);
            if (Owned(player, item.MJacketMaterialId) - num < worn)
            {
                return Replies.Error(master, "material_in_use", "the material is worn");
            }
            player.SpendItem(item.ItemType, 0, item.MJacketMaterialId, num);
            player.Money += master.Get("m_jacket_material").CellInt(row, "sell_price") * num;
            JsonObject updateInfo = new JsonObject { ["player"] = Replies.Player(player), ["player_item_list"] = Replies.Items(player) };
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, updateInfo);
        }

        /// <summary>Removes the album snapshot with that id; refused for an unknown id.</summary>
        private JsonObject DeleteSnapshot(JsonObject body, PlayerRecord player)
        {
            int id = Int(body, "id");
            JsonObject snapshot = player.Snapshots.Find(s => Int(s, "id") == id);
            if (snapshot == null)
            {
                return Replies.Error(master, "unknown_snapshot", "no saved jacket has this id");
            }
            player.Snapshots.Remove(snapshot);
            JsonObject updateInfo = new JsonObject { ["player_album_jacket_save_list"] = Replies.Snapshots(player) };
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, updateInfo);
        }

        /// <summary>
        /// Spends num space items: item_type 10 raises the snapshot limit, 11 the material limit,
        /// each by its m_item value, up to the m_parameter maximum. Refused without the items or
        /// past the maximum; either way the reply holds the limits and the items.
        /// </summary>
        private JsonObject AddSpace(JsonObject body, PlayerRecord player)
        {
            int itemType = Int(body, "item_type");
            int num = Int(body, "num");
            ItemRecord item = itemType == 10 || itemType == 11 ? player.Items.Find(i => i.ItemType == itemType) : null;
            CsvTable items = master.Get("m_item");
            string[] row = item == null ? null : items.FindRow("id", item.MItemId.ToString());
            bool snapshots = itemType == 10;
            int limit = (snapshots ? player.JacketSaveLimit : player.MaterialLimit) + items.CellInt(row ?? new string[0], "value") * num;
            bool refused = row == null || num <= 0 || item.Num < num
                || limit > master.ParameterInt(snapshots ? "MAX_JACKET_SAVE_LIMIT_NUM" : "MAX_MATERIAL_LIMIT_NUM", int.MaxValue);
            if (!refused)
            {
                player.SpendItem(itemType, item.MItemId, 0, num);
                if (snapshots)
                {
                    player.JacketSaveLimit = limit;
                }
                else
                {
                    player.MaterialLimit = limit;
                }
            }
            JsonObject updateInfo = new JsonObject
            {
                ["player_jacket_limit"] = new JsonObject
                {
                    ["jacket_material_limit_num"] = player.MaterialLimit,
                    ["jacket_save_limit_num"] = player.JacketSaveLimit
                },
                ["player_item_list"] = Replies.Items(player)
            };
            return Replies.Envelope(master, new JsonObject { ["is_error"] = refused }, updateInfo);
        }
    }
}
