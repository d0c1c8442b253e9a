// Game-server stand-in: each player's record, kept in memory. Not thread-safe by itself; the server
// handles API requests one at a time under its own lock.
using System;
using System.Collections.Generic;

namespace GameServer
{
    internal sealed class PlayerRecord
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
    }

    /// <summary>A player's character group (two characters with their jackets).</summary>
    internal sealed class GroupRecord
    {
        public int Id;
        public int MCharacterGroupId;
        public int LeftCharacterId;
        public int BeforeCharacterId;
        public int BackgroundMaterialId;
        public int LogoMaterialId;
        public int EffectMaterialId;
        public List<CharacterRecord> Characters = new List<CharacterRecord>();
    }

    internal sealed class CharacterRecord
    {
        public int Id;
        public int MCharacterId;
        public int BodyMaterialId;
        public int FaceMaterialId;
        public int MakingMaterialId;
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
    internal sealed class ProgressRecord
    {
        public int ChapterGroupId;
        public int ChapterId;
        public int ScenarioId;
        public int ChapterStatus;
        public int CheckPointId;
        public int EndingId;
    }

    internal sealed class PlayerStore
    {
        private readonly List<PlayerRecord> players = new List<PlayerRecord>();
        private readonly Random random = new Random();
        private int nextId = 1;

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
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
