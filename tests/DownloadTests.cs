/*
 * Checks the resource download when the game starts again. Each run goes in a fresh load context,
 * against one shared server and one data folder. The first run fills the folder. Deleting only the
 * New list leaves a stored list whose hash matches the fetched one, so the version list is the
 * only GET. Deleting both lists and altering one bundle makes every bundle be hashed, so that
 * bundle alone is fetched again. A malformed stored list raises the network error popup instead,
 * and its Yes leads on to the prologue.
 */
using System.IO;
using System.Linq;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Prologue;
using Game.StartSplash;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The version list on a later start: its parse, the fast path and the slow path.</summary>
    public class DownloadTests
    {
        /// <summary>
        /// The GET line the server records for the version list; each pass compares its own GET
        /// requests against it.
        /// </summary>
        private const string VersionList = "GET /assetfiles/android/vesionfile.csv";

        [Fact]
        public void Same_list_loads_the_kept_bundles_and_a_changed_bundle_is_fetched_again()
        {
            using (GameServerStandIn server = new GameServerStandIn(EngineHost.ResourcesRoot))
            {
                server.Start();
                string dataDir = GameRun.NewDataDir();
                // The first run, on an empty data folder, downloads everything and leaves the
                // lists and bundles in dataDir for the runs after it.
                Isolated.Run(typeof(DownloadTests), nameof(Download), server, dataDir);

                // fast path: the stored list hashes as the fetched one, so nothing is fetched again
                File.Delete(DataFile(dataDir, "ResFileVersionInfoNew.csv"));
                // Requests are counted from here so only this run's requests are compared; the
                // StartsWith filter drops the POSTs.
                int before = server.Requests.Count;
                Isolated.Run(typeof(DownloadTests), nameof(Download), server, dataDir);
                Assert.Equal(new[] { VersionList }, server.Requests.Skip(before).Where(r => r.StartsWith("GET")));

                // slow path: with no stored list every bundle is hashed; only the changed one is fetched
                File.Delete(DataFile(dataDir, "ResFileVersionInfo.csv"));
                File.Delete(DataFile(dataDir, "ResFileVersionInfoNew.csv"));
                // Content that cannot match the stored hash, so the slow path must fetch this
                // bundle and no other.
                File.WriteAllText(DataFile(dataDir, "face.assetbundle"), "changed");
                before = server.Requests.Count;
                Isolated.Run(typeof(DownloadTests), nameof(Download), server, dataDir);
                Assert.Equal(new[] { VersionList, "GET /assetfiles/android/face.assetbundle" }, server.Requests.Skip(before).Where(r => r.StartsWith("GET")));
            }
        }

        /// <summary>
        /// One start of the game: the title, a tap on start, then a wait for the prologue, which
        /// appears only once the download has finished.
        /// </summary>
        private static void Download(GameServerStandIn server, string dataDir)
        {
            GameRun run = GameRun.Start(server, dataDir);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => GameRun.Find<ProloguePage>() != null, "the prologue after the download");
        }

        [Fact]
        public void A_bad_version_list_raises_the_download_error_popup() => Isolated.Run(typeof(DownloadTests), nameof(BadList));

        private static void BadList()
        {
            string dataDir = GameRun.NewDataDir();
            // The Data folder must exist before the lists are written; "x" is only a file name
            // whose directory is taken.
            Directory.CreateDirectory(Path.GetDirectoryName(DataFile(dataDir, "x")));
            foreach (string list in new[] { "ResFileVersionInfo.csv", "ResFileVersionInfoNew.csv" })
            {
                // Both lists get the header and one row whose Size field holds text rather than a
                // number.
                File.WriteAllText(DataFile(dataDir, list), "FileName,Size,Version,InitLoad,IsAssetBundle,IsTutorial,HashCode\ncsv,big,1,1,1,0,x\n");
            }
            // No server is passed, so Start makes its own.
            GameRun run = GameRun.Start(null, dataDir);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => GameRun.Popup() != null, "the download error");
            Assert.Equal(LanguageJP.NETWORK_ERROR_DLG_TITLE, GameRun.Popup().title.text);
            Assert.Null(GameRun.Find<ProloguePage>());
            // its OK retries with the list fetched again
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            // Reaching the prologue shows the retry got past the bad stored list.
            run.Until(() => GameRun.Find<ProloguePage>() != null, "the prologue after the retry");
        }

        private static string DataFile(string dataDir, string name)
        {
            return Path.Combine(dataDir, "Resources", "Data", name);
        }
    }
}
