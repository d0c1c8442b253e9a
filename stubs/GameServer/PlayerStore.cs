// Game-server stand-in: each player's record, kept in memory. Not thread-safe by itself; the server
// handles API requests one at a time under its own lock.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    internal sealed partial class PlayerRecord
    {
        public int Id;
        public string DeviceId;
        public string Uuid;
        public string FirstName;
        public string LastName;
        public int CreatedAt;
        public int MigrationCode;
        public string Password;
        public int TutorialStatus;
        public int Coin;
        public int FreeCoin;
        public int Money;
        public int Ap;
        public int LastUseApAt;
        public int TicketNum;
        public int FreeTicketNum;
        public int LastGetTicketAt;
        public int LastLoginAt;
        public int MaterialLimit;
        public int JacketSaveLimit;
        public int CurrentGroupId;
        public List<GroupRecord> Groups = new List<GroupRecord>();
        public List<SaveRecord> Saves = new List<SaveRecord>();
        public ProgressRecord Progress = new ProgressRecord();
        public List<ItemRecord> Items = new List<ItemRecord>();
        public List<PresentRecord> Presents = new List<PresentRecord>();

        /// <summary>The album's saved jackets, each a player_album_jacket_save_list row (id, save_index, the jacket fields).</summary>
        public List<JsonObject> Snapshots = new List<JsonObject>();

        /// <summary>The player's item of that kind (item_type with m_item_id or m_jacket_material_id), or null.</summary>
        public ItemRecord Item(int itemType, int mItemId, int mJacketMaterialId = 0)
        {
            return Items.Find(i => i.ItemType == itemType && i.MItemId == mItemId && i.MJacketMaterialId == mJacketMaterialId);
        }

        public void AddItem(int id, int itemType, int mItemId, int mJacketMaterialId, int num)
        {
            ItemRecord item = Item(itemType, mItemId, mJacketMaterialId);
            if (item == null)
            {
                Items.Add(new ItemRecord { Id = id, ItemType = itemType, MItemId = mItemId, MJacketMaterialId = mJacketMaterialId, Num = num, CreatedAt = PlayerStore.Now() });
            }
            else
            {
                item.Num += num;
            }
        }

        /// <summary>Takes num of the item; false (and nothing taken) when the player has fewer.</summary>
        public bool SpendItem(int itemType, int mItemId, int mJacketMaterialId, int num)
        {
            ItemRecord item = Item(itemType, mItemId, mJacketMaterialId);
            if (item == null || item.Num < num)
            {
                return false;
            }
            item.Num -= num;
            if (item.Num == 0)
            {
                Items.Remove(item);
            }
            return true;
        }

        /// <summary>AP now: the stored AP plus one a minute since it was last used, up to the cap (as the client's GetAp).</summary>
        public int CurrentAp(int cap)
        {
            return Math.Min(cap, Ap + (PlayerStore.Now() - LastUseApAt) / 60);
        }

        /// <summary>Spends cost AP from the AP now (the regain clock restarts, as the client's does); false when short.</summary>
        public bool SpendAp(int cost, int cap)
        {
            int ap = CurrentAp(cap);
            if (ap < cost)
            {
                return false;
            }
            Ap = ap - cost;
            LastUseApAt = PlayerStore.Now();
            return true;
        }

        public GroupRecord CurrentGroup
        {
            get { return Groups.Find(g => g.Id == CurrentGroupId); }
        }
    }

    /// <summary>A row of the player's item list (player_item_list).</summary>
    internal sealed class ItemRecord
    {
        public int Id;
        public int ItemType;
        public int MItemId;
        public int MJacketMaterialId;
        public int Num;
        public int CreatedAt;
    }

    /// <summary>A present in the player's present box (message_box_list); m_reward_id names what it gives.</summary>
    internal sealed class PresentRecord
    {
        public int Id;
        public string Title;
        public string Body;
        public int CreatedAt;
        public int EndAt;
        public int MRewardId;
        public string ImageResourceName;
        public string Name;
        public int Num;
    }

    /// <summary>A player's character group (two characters with their jackets).</summary>
    internal sealed partial class GroupRecord
    {
        public int Id;
        public int MCharacterGroupId;
        public int LeftCharacterId;
        public int BeforeCharacterId;
        public int BackgroundMaterialId;
        public int LogoMaterialId;
        public int EffectMaterialId;
        public int JacketPoint;
        public List<CharacterRecord> Characters = new List<CharacterRecord>();
    }

    internal sealed partial class CharacterRecord
    {
        public int Id;
        public int MCharacterId;
        public int BodyMaterialId;
        public int FaceMaterialId;
        public int MakingMaterialId;
        public int FanNum;
        public int FavorPoint;
        public int CharacterJacketPoint;
    }

    internal sealed class SaveRecord
    {
        public int Id;
        public int GroupId;
        public int SaveIndex;
        public int ChapterGroupId;
        public int ChapterGroupIndex;
    }

    /// <summary>Story progress of the current group; a new group has read nothing yet.</summary>
    internal sealed partial class ProgressRecord
    {
        public int ChapterGroupId;
        public int ChapterId;
        public int ScenarioId;
        public int ChapterStatus;
        public int CheckPointId;
        public int EndingId;
    }

    internal sealed partial class PlayerStore
    {
        private readonly List<PlayerRecord> players = new List<PlayerRecord>();
        private readonly Random random = new Random();
        private readonly HashSet<string> movedDeviceIds = new HashSet<string>();
        private int nextId = 1;

        /// <summary>Seconds the stand-in's clock runs ahead of the real one (GameServerStandIn.MoveClock).</summary>
        public static int ClockOffset;

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ClockOffset;
        }

        public IEnumerable<PlayerRecord> All
        {
            get { return players; }
        }

        public int NewId()
        {
            return nextId++;
        }

        public string NewDeviceId()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>A new player with the two characters in one group, its save slot and fresh progress.</summary>
        public PlayerRecord Create(MasterTables master, string firstName, string lastName, string uuid, int characterId1, int characterId2)
        {
            int now = Now();
            PlayerRecord player = new PlayerRecord
            {
                Id = nextId++,
                DeviceId = NewDeviceId(),
                Uuid = uuid,
                FirstName = firstName,
                LastName = lastName,
                CreatedAt = now,
                MigrationCode = NewMigrationCode(),
                Ap = master.ParameterInt("MAX_AP_VALUE", 100),
                LastUseApAt = now,
                FreeTicketNum = master.ParameterInt("DEFAULT_TICKET_NUM", 0),
                LastGetTicketAt = now,
                LastLoginAt = now,
                MaterialLimit = master.ParameterInt("DEFAULT_MATERIAL_LIMIT_NUM", 0),
                JacketSaveLimit = master.ParameterInt("DEFAULT_JACKET_SAVE_LIMIT_NUM", 0)
            };

            GroupRecord group = NewGroup(master, characterId1, characterId2);
            player.Groups.Add(group);
            player.CurrentGroupId = group.Id;

            // The group starts at its first chapter group (lowest chapter_group_index), chapter not begun.
            SaveRecord save = new SaveRecord { Id = nextId++, GroupId = group.Id, SaveIndex = 1 };
            CsvTable chapterGroups = master.Get("m_chapter_group");
            foreach (string[] row in chapterGroups.Rows)
            {
                int index = chapterGroups.CellInt(row, "chapter_group_index");
                if (chapterGroups.CellInt(row, "m_character_group_id") == group.MCharacterGroupId
                    && (save.ChapterGroupId == 0 || index < save.ChapterGroupIndex))
                {
                    save.ChapterGroupId = chapterGroups.CellInt(row, "id");
                    save.ChapterGroupIndex = index;
                }
            }
            player.Saves.Add(save);
            player.Progress.ChapterGroupId = save.ChapterGroupId;

            players.Add(player);
            return player;
        }

        /// <summary>A group of the two characters in their m_character and m_character_group default parts.</summary>
        public GroupRecord NewGroup(MasterTables master, int characterId1, int characterId2)
        {
            // Character ids are bit values (1, 2, 4, 8); a pair's m_character_group id is their sum.
            CsvTable groups = master.Get("m_character_group");
            string[] groupRow = groups.FindRow("id", (characterId1 + characterId2).ToString());
            GroupRecord group = new GroupRecord
            {
                Id = nextId++,
                MCharacterGroupId = characterId1 + characterId2,
                LeftCharacterId = characterId1,
                BeforeCharacterId = characterId1
            };
            if (groupRow != null)
            {
                group.BackgroundMaterialId = groups.CellInt(groupRow, "background_m_jacket_material_id");
                group.LogoMaterialId = groups.CellInt(groupRow, "logo_m_jacket_material_id");
                group.EffectMaterialId = groups.CellInt(groupRow, "effect_m_jacket_material_id");
            }
            CsvTable characters = master.Get("m_character");
            foreach (int characterId in new[] { characterId1, characterId2 })
            {
                string[] row = characters.FindRow("id", characterId.ToString());
                group.Characters.Add(new CharacterRecord
                {
                    Id = nextId++,
                    MCharacterId = characterId,
                    BodyMaterialId = characters.CellInt(row, "body_m_jacket_material_id"),
                    FaceMaterialId = characters.CellInt(row, "face_m_jacket_material_id"),
                    MakingMaterialId = characters.CellInt(row, "making_m_jacket_material_id")
                });
            }
            return group;
        }

        public PlayerRecord ByDeviceId(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId))
            {
                return null;
            }
            return players.Find(p => p.DeviceId == deviceId);
        }

        /// <summary>The player the request headers name: by Device-ID, else by UUID.</summary>
        public PlayerRecord ByHeaders(string deviceId, string uuid)
        {
            PlayerRecord player = ByDeviceId(deviceId);
            if (player == null && !string.IsNullOrEmpty(uuid) && uuid != "null")
            {
                player = players.Find(p => p.Uuid == uuid);
            }
            return player;
        }

        /// <summary>The player moves to a new device id; the old one is kept as moved.</summary>
        public void MoveDevice(PlayerRecord player)
        {
            movedDeviceIds.Add(player.DeviceId);
            player.DeviceId = NewDeviceId();
        }

        /// <summary>Whether the device id is one whose player moved to another device.</summary>
        public bool Moved(string deviceId)
        {
            return movedDeviceIds.Contains(deviceId);
        }

        public PlayerRecord ByMigration(int migrationCode, string password)
        {
            return players.Find(p => p.MigrationCode == migrationCode && p.Password != null && p.Password == password);
        }

        /// <summary>A 9-digit code (the client's input length), unique among players.</summary>
        private int NewMigrationCode()
        {
            while (true)
            {
                int code = random.Next(100000000, 1000000000);
                if (!players.Exists(p => p.MigrationCode == code))
                {
                    return code;
                }
            }
        }
    }
}
