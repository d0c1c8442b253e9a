// The game's file helper over its local data folder (persistentDataPath + "/Resources/Data/"): device id,
// uuid, version lists, downloaded bundles and the scenario backlog all go through it.
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Game.DownloadPlugin.Download;

namespace Game
{
    public static class FileManager
    {
        /// <summary>
        /// The full local path of a name in the data folder. A path already inside the folder is
        /// returned as it is, so callers may pass either form.
        /// </summary>
        public static string PathFormat(string name)
        {
            string root = ProjectSystemInfo.LocalPathWrite;
            if (name.StartsWith(root))
            {
                return name;
            }
            return root + name;
        }

        public static bool Exists(string path)
        {
            return File.Exists(path);
        }

        public static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// The file's text, or "" when it does not exist.
        /// </summary>
        public static string ReadString(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        /// <summary>
        /// The file's bytes, or null when it does not exist.
        /// </summary>
        public static byte[] ReadBytes(string path)
        {
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>
        /// The file's lines, or an empty list when it does not exist.
        /// </summary>
        public static List<string> ReadLines(string path)
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        public static void WriteString(string path, string text)
        {
            CreateFolderOf(path);
            File.WriteAllText(path, text ?? string.Empty, new UTF8Encoding(false));
        }

        public static void WriteAllBytes(string path, byte[] bytes)
        {
            CreateFolderOf(path);
            File.WriteAllBytes(path, bytes ?? new byte[0]);
        }

        public static void AppendAllText(string path, string text)
        {
            CreateFolderOf(path);
            File.AppendAllText(path, text ?? string.Empty, new UTF8Encoding(false));
        }

        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public static void DeleteFolder(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// Lowercase hex MD5 of the file's bytes, or "" when the file does not exist.
        /// </summary>
        public static string GetFileHash(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(File.ReadAllBytes(path));
                StringBuilder hex = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }

        private static void CreateFolderOf(string path)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }
    }
}
