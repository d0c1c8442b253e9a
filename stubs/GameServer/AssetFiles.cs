// Game-server stand-in: the asset bundles and the version list (vesionfile.csv), built once in memory.
// A bundle file is a zip archive whose entries are its assets by name: the "csv" bundle holds one
// "<table>.json" per master CSV (the SoCsv fields), the audio bundles hold blank entries named after the clips.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    internal sealed class AssetFiles
    {
        // Art bundles the client fetches on demand; they are listed but carry no assets here. body00 is
        // where the client looks for a body it has no name for (AssetBundleSpriteSetter.getBodyAssetBundleName).
        private static readonly string[] ArtBundles =
        {
            "body", "body00", "face", "make", "background", "effect", "logo", "album", "newsEvent",
            "secret", "gacha", "eventCharacter", "live"
        };

        // Fixed entry time, so the same input always gives the same bytes and hash.
        private static readonly DateTimeOffset EntryTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);

        private readonly Dictionary<string, byte[]> bundles = new Dictionary<string, byte[]>(StringComparer.Ordinal);

        public byte[] VersionList { get; }

        public AssetFiles(MasterTables master)
        {
            StringBuilder list = new StringBuilder("FileName,Size,Version,InitLoad,IsAssetBundle,IsTutorial,HashCode\n");

            SortedDictionary<string, byte[]> csvEntries = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
            foreach (KeyValuePair<string, byte[]> file in master.Files)
            {
                JsonObject soCsv = new JsonObject
                {
                    ["fileName"] = file.Key,
                    ["content"] = Convert.ToBase64String(file.Value)
                };
                csvEntries[file.Key + ".json"] = Encoding.UTF8.GetBytes(soCsv.ToJsonString(Replies.JsonOptions));
            }
            Add(list, "csv", csvEntries, true);

            SortedDictionary<string, byte[]> clips = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
            CsvTable sound = master.Get("m_sound");
            foreach (string[] row in sound.Rows)
            {
                // m_sound is read by position on the client: column 2 is SoundName, the clip's asset name
                // (a .wav entry, so the engine loads it as an AudioClip).
                if (row.Length > 2 && row[2].Length > 0)
                {
                    clips[row[2] + ".wav"] = new byte[0];
                }
            }
            // Every clip goes into each audio bundle: the caller, not the table, picks the bundle.
            Add(list, "sound", clips, true);
            Add(list, "bgm", clips, true);
            SortedDictionary<string, byte[]> music = new SortedDictionary<string, byte[]>(clips, StringComparer.Ordinal);
            CsvTable albumMusic = master.Get("m_album_music");
            foreach (string[] row in albumMusic.Rows)
            {
                string name = albumMusic.Cell(row, "music_resource_name");
                if (!string.IsNullOrEmpty(name))
                {
                    music[name + ".wav"] = new byte[0];
                }
            }
            Add(list, "music", music, true);

            SortedSet<string> art = new SortedSet<string>(ArtBundles, StringComparer.Ordinal);
            CsvTable images = master.Get("m_jacket_material_image");
            foreach (string[] row in images.Rows)
            {
                // Body sprites come from one bundle per character number, as the client names it:
                // "body_c01" is in "body01".
                string[] parts = (images.Cell(row, "image_resource_name") ?? string.Empty).Split('_');
                if (parts.Length > 1 && parts[0] == "body")
                {
                    art.Add("body" + parts[1].ToLowerInvariant().Replace("c", string.Empty));
                }
            }
            foreach (string name in art)
            {
                Add(list, name, EventArt(master, name), false);
            }
            VersionList = Encoding.UTF8.GetBytes(list.ToString());
        }

        /// <summary>
        /// The event art the client asks these bundles for by name: newsEvent the events' banners, eventCharacter
        /// their backgrounds; blank images (.png entries, so the engine loads them as textures).
        /// </summary>
        private static SortedDictionary<string, byte[]> EventArt(MasterTables master, string bundle)
        {
            SortedDictionary<string, byte[]> art = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
            string column = bundle == "newsEvent" ? "image_resource_name" : bundle == "eventCharacter" ? "backgroud_image_resource_name" : null;
            CsvTable events = master.Get("m_event");
            foreach (string[] row in column == null ? new List<string[]>() : events.Rows)
            {
                art[events.Cell(row, column) + ".png"] = new byte[0];
            }
            return art;
        }

        /// <summary>The bundle bytes by file name (without ".assetbundle"), or null.</summary>
        public byte[] Bundle(string name)
        {
            byte[] bytes;
            return bundles.TryGetValue(name, out bytes) ? bytes : null;
        }

        private void Add(StringBuilder list, string name, SortedDictionary<string, byte[]> entries, bool initLoad)
        {
            byte[] bytes = Zip(entries);
            bundles[name] = bytes;
            string hash = Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant();
            list.Append(name).Append(',').Append(bytes.Length).Append(",1,").Append(initLoad ? 1 : 0)
                .Append(",1,0,").Append(hash).Append('\n');
        }

        private static byte[] Zip(SortedDictionary<string, byte[]> entries)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    foreach (KeyValuePair<string, byte[]> entry in entries)
                    {
                        ZipArchiveEntry zipEntry = zip.CreateEntry(entry.Key);
                        zipEntry.LastWriteTime = EntryTime;
                        using (Stream entryStream = zipEntry.Open())
                        {
                            entryStream.Write(entry.Value, 0, entry.Value.Length);
                        }
                    }
                }
                return stream.ToArray();
            }
        }
    }
}
