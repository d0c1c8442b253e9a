/*
 * Tests that drive the game from a fresh start through the title tap, the asset download, master
 * data, name entry, character select and sign-up, and check the server's recorded requests, the
 * files under the persistent data path and the static game state. Each fact hands a private static
 * body to Isolated.Run by name. Each body starts a GameRun, moves it on with steps such as
 * ToTitle, ToNameEntry or SignUp, and waits with Until on a condition and a description. The
 * second-start test shares one server and one data directory across two isolated runs, so the
 * second run finds what the first left behind.
 */
using System.IO;
using System.Linq;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.Loading;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Prologue;
using Game.StartSplash;
using Game.Tutorial;
using Game.Util;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>A first start through the download and sign-up, and a second start.</summary>
    public class SignUpTests
    {
        /// <summary>
        /// nameof ties each fact to its private body, so renaming the body without updating this
        /// line fails to compile.
        /// </summary>
        [Fact]
        public void First_tap_without_a_device_id_gets_an_access_token_before_the_download() => Isolated.Run(typeof(SignUpTests), nameof(AccessToken));

        private static void AccessToken()
        {
            GameRun run = GameRun.Start();
            run.ToTitle();
            // The first tap comes before any sign-up, so the game has no device id yet.
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => run.Count("GET /assetfiles/android/vesionfile.csv") == 1, "the version list");
            // Take(2) checks only the first two requests: systeminfo must come before the version
            // list, and later requests can vary.
            Assert.Equal(new[] { "POST /api/player/systeminfo", "GET /assetfiles/android/vesionfile.csv" }, run.Server.Requests.Take(2));
            // The token must already be set when the version list has been fetched.
            Assert.False(string.IsNullOrEmpty(PlayerSenceData.accessToken));
        }

        [Fact]
        public void Download_shows_its_progress_and_keeps_the_lists_and_bundles() => Isolated.Run(typeof(SignUpTests), nameof(Download));

        private static void Download()
        {
            GameRun run = GameRun.Start();
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            // progress keeps the last bar text that ended in " %". Frames without the bar, or with
            // other text, leave it unchanged, so null means no percentage was ever seen.
            string progress = null;
            run.Until(() =>
            {
                LongDownload bar = GameRun.Find<LongDownload>();
                progress = bar != null && bar.progressTxt.text.EndsWith(" %") ? bar.progressTxt.text : progress;
                // The wait ends only when the prologue page exists, which is after the download.
                return GameRun.Find<Game.Prologue.ProloguePage>() != null;
            }, "the prologue after the download");
            Assert.NotNull(progress);
            string data = Path.Combine(Application.persistentDataPath, "Resources", "Data");
            // After the download the new version list has been written over the current one, so
            // the two files read the same.
            Assert.Equal(File.ReadAllText(Path.Combine(data, "ResFileVersionInfoNew.csv")), File.ReadAllText(Path.Combine(data, "ResFileVersionInfo.csv")));
            Assert.True(File.Exists(Path.Combine(data, "face.assetbundle")));
            Assert.NotNull(AssetBundlePool.Get("sound"));
        }

        [Fact]
        public void Master_data_loads_from_the_csv_bundle() => Isolated.Run(typeof(SignUpTests), nameof(Master));

        private static void Master()
        {
            GameRun run = GameRun.Start();
            run.ToNameEntry();
            // The first row is the header, hence rows.Length - 1 entries. Row 1's second field is
            // compared with key 1, so the first data row must be character 1.
            string[] rows = File.ReadAllLines(Path.Combine(EngineHost.ResourcesRoot, "masterCsv", "m_character.csv"));
            Assert.Equal(rows.Length - 1, MasterData.characterHb.Count);
            Assert.Equal(rows[1].Split(',')[1], ((Game.Common.MasterEntities.MCharacter)MasterData.characterHb[1]).name);
            Assert.NotEmpty(MasterData.playerNameHb);
            Assert.NotEmpty(MasterData.soundHb);
        }

        [Fact]
        public void Sign_up_registers_the_name_and_two_characters_then_signs_in_to_main() => Isolated.Run(typeof(SignUpTests), nameof(SignUp));

        private static void SignUp()
        {
            GameRun run = GameRun.Start();
            run.SignUp();
            // The filter keeps only the sign-up and sign-in calls in the order they were sent. A
            // repeat of either would fail the match.
            Assert.Equal(new[] { "POST /api/player/signup", "POST /api/player/signin" }, run.Server.Requests.Where(r => r.Contains("/player/sign")));
            Assert.False(string.IsNullOrEmpty(AppSystemInfo.GetPlayerDeviceId()));
            Assert.Equal(PlayerSenceData.playerFirstName, PlayerDataGetter.GetPlayer().first_name);
            // Both sides are sorted by id because the picking order need not match the server's
            // list. Single requires exactly one character group.
            Assert.Equal(PlayerSenceData.registerSelectedCharacters.Select(c => c.character.id).OrderBy(id => id),
                PlayerDataGetter.GetPlayerCharacterGroupDictionary().Values.Single().player_character_list.Select(c => c.m_character_id).OrderBy(id => id));
            Assert.True(TutorialController.getInstance().isTutorialUser);
            // the registration and login KPI records, sent and acknowledged
            run.Until(() => run.Count("POST /common/api/kpi") == 2 && !PlayerPrefs.GetString("kpi_pending").Contains("hash"), "the KPI records acknowledged");
        }

        [Fact]
        public void Name_entry_refuses_empty_long_and_ng_names_and_takes_trimmed_ones() => Isolated.Run(typeof(SignUpTests), nameof(NameRules));

        private static void NameRules()
        {
            GameRun run = GameRun.Start();
            NameEntry entry = run.ToNameEntry();
            // A first name of only a space must leave the unavailable button showing after one
            // frame.
            entry.firstName.text = " ";
            entry.lastName.text = "aoi";
            EngineHost.RunFrames(1);
            Assert.True(entry.unavailableBtn.activeSelf);

            // Each refused name must bring up its own popup text. Yes closes the popup before the
            // next name is tried.
            foreach (var (name, refusal) in new[] { ("sixsix", LanguageJP.NAMEENTRY_NAME_OVERLENGTH_CONTENT), ("aばか", LanguageJP.NG_WORD_ERROR_CONTENT) })
            {
                entry.firstName.text = name;
                GameRun.Tap(entry.EnterBtn);
                ConfirmDlg popup = GameRun.Popup();
                Assert.Equal(refusal, popup.textField.text);
                GameRun.TapPopup(popup, ConfirmButtonType.YesBtn);
            }
            Assert.DoesNotContain(EngineHost.Log, line => line.Contains("\"2\""));

            // The surrounding spaces are trimmed before the name is stored.
            entry.firstName.text = " sora ";
            GameRun.Tap(entry.EnterBtn);
            Assert.Equal("sora", PlayerSenceData.playerFirstName);
            run.Until(() => GameRun.Find<CharacterSelect>() != null, "character select");
        }

        [Fact]
        public void Character_select_takes_exactly_two() => Isolated.Run(typeof(SignUpTests), nameof(TwoCharacters));

        private static void TwoCharacters()
        {
            GameRun run = GameRun.Start();
            NameEntry entry = run.ToNameEntry();
            // SetNameBtn fills in a name so that EnterBtn moves on to character select.
            GameRun.Tap(entry.SetNameBtn);
            GameRun.Tap(entry.EnterBtn);
            run.Until(() => GameRun.Find<CharacterSelect>() != null, "character select");
            EngineHost.RunFrames(70);
            CharacterSelect select = GameRun.Find<CharacterSelect>();
            CharacterItem[] items = select.container.GetComponentsInChildren<CharacterItem>();
            // The shadow shows while fewer than two characters are picked and goes away once two
            // are picked.
            Assert.True(select.shadow.gameObject.activeSelf);
            GameRun.Pick(items[2]);
            GameRun.Pick(items[0]);
            Assert.False(select.shadow.gameObject.activeSelf);

            // A third pick while two are held must not open a popup. Cancelling items[0] brings
            // the shadow back.
            GameRun.Tap(items[1].selectBtn);
            Assert.Null(GameRun.Popup());
            GameRun.Tap(items[0].cancleBtn.GetComponent<UnityEngine.UI.Button>());
            Assert.True(select.shadow.gameObject.activeSelf);
            GameRun.Pick(items[1]);

            GameRun.Tap(select.okBtn);
            string first = ((Game.Common.MasterEntities.MCharacter)MasterData.characterHb[items[1].character.id]).name;
            string second = ((Game.Common.MasterEntities.MCharacter)MasterData.characterHb[items[2].character.id]).name;
            // The names are listed by ascending id. For example, with ids 5 and 3 they swap, so
            // the text names character 3 first.
            if (items[1].character.id > items[2].character.id)
            {
                (first, second) = (second, first);
            }
            Assert.Equal(string.Format(LanguageJP.CHARACTER_SELECTED_DESC, first, second), GameRun.Popup().textField.text);
        }

        [Fact]
        public void Second_start_signs_in_straight_to_main()
        {
            // One server instance serves both runs, so its request list covers both starts.
            using (GameServerStandIn server = new GameServerStandIn(EngineHost.ResourcesRoot))
            {
                server.Start();
                string dataDir = GameRun.NewDataDir();
                Isolated.Run(typeof(SignUpTests), nameof(FirstStart), server, dataDir);
                // This count marks where the second start's requests begin.
                int firstStart = server.Requests.Count;
                Isolated.Run(typeof(SignUpTests), nameof(SecondStart), server, dataDir);
                // Only API POSTs and GETs are compared. The second start must send sign-in alone,
                // with no systeminfo, sign-up or version-list fetch.
                Assert.Equal(new[] { "POST /api/player/signin" }, server.Requests.Skip(firstStart).Where(r => r.StartsWith("POST /api") || r.StartsWith("GET")));
            }
        }

        private static void FirstStart(GameServerStandIn server, string dataDir)
        {
            // This first run signs up and leaves its data in dataDir for the second run.
            GameRun.Start(server, dataDir).SignUp();
        }

        private static void SecondStart(GameServerStandIn server, string dataDir)
        {
            GameRun run = GameRun.Start(server, dataDir);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            // The same start tap must now lead straight to the main scene.
            run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene");
            Assert.NotNull(PlayerDataGetter.GetPlayer());
        }
    }
}
