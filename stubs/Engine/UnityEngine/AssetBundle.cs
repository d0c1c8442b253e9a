// Stand-in for the Unity engine's AssetBundle. A bundle file is a zip archive whose entries are its
// assets by name. An entry "<asset>.json" is a ScriptableObject: loading it as a ScriptableObject type
// creates the instance and fills its serialized fields from the JSON object (field names as keys,
// byte[] as base64). Other entries are art: loading gives a blank placeholder of the asked type (or,
// untyped, of the type its extension suggests).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true };

        // Entry name (as in the archive) -> its bytes.
        private readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
        private bool unloaded;

        private AssetBundle()
        {
        }

        public static AssetBundle CreateFromFile(string path)
        {
            return LoadFromFile(path);
        }

        // null when the file is missing or not a bundle (as in Unity).
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            AssetBundle bundle = LoadFromMemory(File.ReadAllBytes(path));
            if (bundle != null)
            {
                bundle.name = Path.GetFileNameWithoutExtension(path);
            }
            return bundle;
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            try
            {
                AssetBundle bundle = new AssetBundle();
                using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.FullName.EndsWith("/", StringComparison.Ordinal))
                        {
                            continue;
                        }
                        using (Stream s = entry.Open())
                        {
                            MemoryStream ms = new MemoryStream();
                            s.CopyTo(ms);
                            bundle.entries[entry.FullName] = ms.ToArray();
                        }
                    }
                }
                return bundle;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("The asset bundle can't be loaded because it is not a valid bundle.");
                return null;
            }
        }

        public bool Contains(string name)
        {
            return !unloaded && FindEntry(name) != null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        /// <summary>
        /// A null or empty name gives null here, through FindEntry. Unity throws instead: a
        /// NullReferenceException for a null name and an ArgumentException for an empty one.
        /// </summary>
        public Object LoadAsset(string name, Type type)
        {
            if (unloaded)
            {
                return null;
            }
            string entry = FindEntry(name);
            return entry == null ? null : Make(entry, type);
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return new AssetBundleRequest(LoadAsset(name, typeof(Object)));
        }

        /// <summary>
        /// The asset is loaded at once, before the request is built. In Unity, LoadAssetAsync
        /// starts a load that finishes over later frames.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest(LoadAsset(name, type));
        }

        public Object[] LoadAllAssets()
        {
            return LoadAllAssets(typeof(Object));
        }

        // Every entry that makes an asset of that type: ScriptableObjects from the JSON entries, art
        // placeholders from the others.
        public Object[] LoadAllAssets(Type type)
        {
            List<Object> list = new List<Object>();
            if (unloaded)
            {
                return list.ToArray();
            }
            bool wantsScriptable = typeof(ScriptableObject).IsAssignableFrom(type);
            foreach (string entry in entries.Keys)
            {
                if (IsJson(entry) != wantsScriptable && type != typeof(Object))
                {
                    continue;
                }
                Object asset = Make(entry, type);
                if (asset != null)
                {
                    list.Add(asset);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// unloadAllLoadedObjects is ignored, so assets already handed out stay usable. In Unity,
        /// passing true destroys every object loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
        }

        private static bool IsJson(string entry)
        {
            return entry.EndsWith(".json", StringComparison.OrdinalIgnoreCase);
        }

        private static string AssetName(string entry)
        {
            return Path.GetFileNameWithoutExtension(entry);
        }

        // Names compare ignoring case and extension, by full entry path or by file name.
        private string FindEntry(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string wanted = StripExtension(name.Replace('\\', '/'));
            foreach (string entry in entries.Keys)
            {
                string full = StripExtension(entry);
                if (string.Equals(full, wanted, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(AssetName(entry), wanted, StringComparison.OrdinalIgnoreCase))
                {
                    return entry;
                }
            }
            return null;
        }

        private static string StripExtension(string path)
        {
            int slash = path.LastIndexOf('/');
            int dot = path.LastIndexOf('.');
            return dot > slash ? path.Substring(0, dot) : path;
        }

        private Object Make(string entry, Type type)
        {
            string assetName = AssetName(entry);
            if (IsJson(entry))
            {
                if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    return FromJson(type, entries[entry], assetName);
                }
                if (type == typeof(TextAsset) || type == typeof(Object))
                {
                    return new TextAsset(entries[entry]) { name = assetName };
                }
                return null;
            }
            if (type == typeof(Object))
            {
                type = KindOf(entry);
            }
            if (type == typeof(TextAsset))
            {
                return new TextAsset(entries[entry]) { name = assetName };
            }
            if (type == typeof(GameObject))
            {
                return Resources.Prefab(assetName);
            }
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type)
                && !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                return Resources.Placeholder(type, assetName);
            }
            return null;
        }

        // The main asset type an untyped load gives, from the entry's extension.
        private static Type KindOf(string entry)
        {
            switch (Path.GetExtension(entry).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                case ".jpeg":
                case ".tga":
                case ".psd":
                    return typeof(Texture2D);
                case ".wav":
                case ".mp3":
                case ".ogg":
                    return typeof(AudioClip);
                case ".txt":
                case ".bytes":
                case ".csv":
                    return typeof(TextAsset);
                default:
                    return typeof(GameObject);
            }
        }

        private static ScriptableObject FromJson(Type type, byte[] json, string assetName)
        {
            ScriptableObject so = ScriptableObject.CreateInstance(type);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (FieldInfo f in Serialization.Fields(type))
                {
                    JsonElement value;
                    if (doc.RootElement.TryGetProperty(f.Name, out value))
                    {
                        f.SetValue(so, value.Deserialize(f.FieldType, JsonOptions));
                    }
                }
            }
            so.name = assetName;
            return so;
        }
    }
}
