/*
 * Checks how the client reacts when the GameServerStandIn injects a system code or an HTTP status
 * into one answer on a route. Each scenario runs through Isolated.Run. NextSystemCode or
 * NextHttpStatus arms that answer before the client starts, and request counts from run.Count show
 * whether the client sent the request again.
 */
using System.IO;
using System.Linq;
using Game.Common.Language;
using Game.Common.Net;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.StartSplash;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>What the server's system codes and HTTP errors make the client do.</summary>
    public class ServerCodeTests
    {
        /// <summary>
        /// The request key of sign-ins in run.Count.
        /// </summary>
        private const string SignIn = "POST /api/player/signin";

        [Fact]
        public void Maintenance_511_shows_the_notice_and_its_ok_resends() => Isolated.Run(typeof(ServerCodeTests), nameof(Maintenance));

        private static void Maintenance()
        {
            GameRun run = GameRun.Start();
            run.Server.NextSystemCode(511, "/api/player/signin");
            run.StartRegistered();
            run.Until(() => GameRun.Popup() != null, "the maintenance notice");
            Assert.Equal("Maintenance", GameRun.Popup().title.text);
            // Only the first sign-in so far: the notice sends nothing again until its OK is
            // tapped.
            Assert.Equal(1, run.Count(SignIn));
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene after the resend");
            // The OK sent the sign-in again, and this time it succeeds.
            Assert.Equal(2, run.Count(SignIn));
        }

        [Fact]
        public void Resource_update_205_removes_both_version_lists_and_restarts() => Isolated.Run(typeof(ServerCodeTests), nameof(ResourceUpdate));

        private static void ResourceUpdate()
        {
            GameRun run = GameRun.Start();
            run.Server.NextSystemCode(205, "/api/player/signin");
            run.StartRegistered();
            run.Until(() => GameRun.Popup() != null, "the resource update notice");
            Assert.Equal(LanguageJP.RESOURCE_UPDATE_TITLE, GameRun.Popup().title.text);
            // The client's local folder of downloaded data, where the version lists are kept.
            string data = Path.Combine(Application.persistentDataPath, "Resources", "Data");
            Assert.True(File.Exists(Path.Combine(data, "ResFileVersionInfo.csv")));

            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            // Both lists are gone right after the OK, so the next start must fetch everything
            // anew.
            Assert.False(File.Exists(Path.Combine(data, "ResFileVersionInfo.csv")));
            Assert.False(File.Exists(Path.Combine(data, "ResFileVersionInfoNew.csv")));
            EngineHost.RunFrames(5);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene after a fresh download");
            // Once for the first start and once after the lists were removed.
            Assert.Equal(2, run.Count("GET /assetfiles/android/vesionfile.csv"));
        }

        [Fact]
        public void Code_210_moves_the_client_to_the_review_server() => Isolated.Run(typeof(ServerCodeTests), nameof(Review));

        private static void Review()
        {
            GameRun run = GameRun.Start();
            // A second server that acts as the review host, disposed when the scenario ends.
            using (GameServerStandIn review = new GameServerStandIn(EngineHost.ResourcesRoot))
            {
                review.Start();
                run.Server.ReviewHost = review.HostAndPort;
                // The system info answer, which comes before any asset download, carries 210.
                run.Server.NextSystemCode(210, "/api/player/systeminfo");
                run.ToTitle();
                GameRun.Tap(GameRun.Find<StartBumper>().startButton);
                run.Until(() => review.Requests.Contains("GET /assetfiles/android/vesionfile.csv"), "the download from the review server");
                Assert.Equal(review.BaseUrl, ServiceConfig.COMMON_SERVER_IP_ADDRESS);
                // The main server never served the version list, so the switch happened before the
                // first download.
                Assert.Equal(0, run.Count("GET /assetfiles/android/vesionfile.csv"));
            }
        }

        [Fact]
        public void Http_errors_show_the_network_popup_that_resends_or_the_common_one_that_does_not()
        {
            // Each status gets its own isolated run: 503 leads to a network error that sends the
            // request again, 418 to a common error that does not.
            Isolated.Run(typeof(ServerCodeTests), nameof(HttpError), 503);
            Isolated.Run(typeof(ServerCodeTests), nameof(HttpError), 418);
        }

        private static void HttpError(int status)
        {
            GameRun run = GameRun.Start();
            run.Server.NextHttpStatus(status, "/api/player/signin");
            run.StartRegistered();
            run.Until(() => GameRun.Popup() != null, "the error popup");
            ConfirmDlg popup = GameRun.Popup();
            GameRun.TapPopup(popup, ConfirmButtonType.YesBtn);
            // Gives any repeated sign-in time to go out before the counts are compared.
            EngineHost.RunFrames(60);
            if (status == 503)
            {
                Assert.Equal(LanguageJP.NETWORK_ERROR_DLG_TITLE, popup.title.text);
                run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene after the resend");
                Assert.Equal(2, run.Count(SignIn));
            }
            else
            {
                // The common error puts the status number in its text and leaves the client off
                // the main scene.
                Assert.Equal(string.Format(LanguageJP.COMMON_ERROR_CONTENT, status), popup.textField.text);
                Assert.Equal(1, run.Count(SignIn));
                Assert.NotEqual((int)SceneEnum.Main, Application.loadedLevel);
            }
        }
    }
}
