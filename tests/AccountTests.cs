/*
 * Tests device migration and the migration password by driving the game's title and menu screens.
 * Each public fact only hands the name of a private static body to Isolated.Run. Migration
 * registers a player, fails and then passes a takeover from the title, and then runs OldDevice on
 * the same server object with the replaced device's id. Password signs in, opens the menu's device
 * change page, and checks which password inputs are accepted. Refusals that happen in the client
 * are shown by a request count of zero from run.Count for that route.
 */
using System;
using System.Text;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Menu;
using Game.StartSplash;
using Game.Util;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Migration from another device and the migration password.</summary>
    public class AccountTests
    {
        [Fact]
        public void Migration_from_the_title_takes_the_right_password_only() => Isolated.Run(typeof(AccountTests), nameof(Migration));

        private static void Migration()
        {
            // Register creates the account on the server and returns its device id and its numeric
            // migration code. The password is given as Base64 text, while Migrate types the plain
            // text.
            GameRun run = GameRun.Start();
            var (oldDevice, code) = GameRun.Register(run.Server, Base64("secret1"));
            run.ToTitle();

            // A wrong password gets the failure title, and this run is still bound to no device,
            // which shows as an empty device id.
            Assert.Equal(LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_FAILURE_TITLE, Migrate(run, code, "wrong12"));
            Assert.Equal("", AppSystemInfo.GetPlayerDeviceId());
            // The failure popup is closed first, because Migrate starts again from the title's
            // takeover button.
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);

            // The uuid is saved before the takeover so the next lines can show that a successful
            // takeover replaces it along with the device id.
            string uuid = AppSystemInfo.GetPlayerUuid();
            Assert.Equal(LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_SUCCESS_TITLE, Migrate(run, code, "secret1"));
            string newDevice = AppSystemInfo.GetPlayerDeviceId();
            Assert.False(string.IsNullOrEmpty(newDevice));
            Assert.NotEqual(oldDevice, newDevice);
            Assert.NotEqual(uuid, AppSystemInfo.GetPlayerUuid());

            // After the success popup is closed and a few frames run, the title's start button
            // must lead to the moved player's Main scene. The first name shows it is the
            // registered player.
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            EngineHost.RunFrames(5);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "the moved player's main scene");
            Assert.Equal("sora", PlayerDataGetter.GetPlayer().first_name);
            // The second body reuses the same server object, so the server's record of the
            // takeover carries over into a run that starts again.
            Isolated.Run(typeof(AccountTests), nameof(OldDevice), run.Server, oldDevice);
        }

        /// <summary>The old device after the takeover: its start is sent back to the title (system code 208).</summary>
        private static void OldDevice(GameServerStandIn server, string deviceId)
        {
            GameRun run = GameRun.Start(server);
            // The old device id is set before the title is shown, so the start is sent as that
            // device.
            AppSystemInfo.PlayerDeviceOveride(deviceId);
            run.ToTitle();
            StartBumper title = GameRun.Find<StartBumper>();
            GameRun.Tap(title.startButton);
            run.Until(() => GameRun.Popup() != null, "the old device's answer");
            Assert.Equal(LanguageJP.MIGRATION_CONTENT, GameRun.Popup().textField.text);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            // title == null waits for the old title component to be destroyed, since Unity's
            // equality treats a destroyed object as null. The run must not have reached Main.
            run.Until(() => title == null && GameRun.Find<StartTop>() != null, "the title again");
            Assert.NotEqual((int)SceneEnum.Main, Application.loadedLevel);
        }

        /// <summary>
        /// Needs the title's StartBumper on screen. It fills the takeover dialog with the code and
        /// password, confirms, and waits for a popup other than that dialog. It returns the new
        /// popup's title text, which callers compare with the success or failure title.
        /// </summary>
        private static string Migrate(GameRun run, int code, string password)
        {
            GameRun.Tap(GameRun.Find<StartBumper>().dataTakeoverBtn);
            ConfirmDlg dialog = GameRun.Popup();
            ChangeDeviceMigrate input = dialog.GetComponentInChildren<ChangeDeviceMigrate>();
            input.IDInput.text = code.ToString();
            input.PassInput.text = password;
            GameRun.TapPopup(dialog, ConfirmButtonType.YesBtn);
            run.Until(() => GameRun.Popup() != null && GameRun.Popup() != dialog, "the migration's answer");
            return GameRun.Popup().title.text;
        }

        [Fact]
        public void Migration_password_is_set_only_with_6_to_12_characters() => Isolated.Run(typeof(AccountTests), nameof(Password));

        private static void Password()
        {
            GameRun run = GameRun.Start();
            var (device, code) = GameRun.Register(run.Server);
            // The registered device id is set before the title, so the start signs in as that
            // player.
            AppSystemInfo.PlayerDeviceOveride(device);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene");
            EngineHost.RunFrames(5);
            GameRun.Tap(run.ToMenu().changeDeviceBtn);
            run.Until(() => GameRun.Find<ChangeDevice>() != null, "the device change page");
            EngineHost.RunFrames(2);
            ChangeDevice page = GameRun.Find<ChangeDevice>();

            GameRun.Tap(page.changePasswd);
            ConfirmDlg entry = GameRun.Popup();
            // Five characters is under the minimum, so the count title appears and no updatepw
            // request is sent.
            entry.GetComponentInChildren<ChangeDevicePopup>().inputPasswd.text = "abcde";
            GameRun.TapPopup(entry, ConfirmButtonType.YesBtn);
            Assert.Equal(LanguageJP.PASSWORD_COUNTUSE_TITLE, GameRun.Popup().title.text);
            Assert.Equal(0, run.Count("POST /api/player/updatepw"));
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);

            GameRun.Tap(page.changePasswd);
            entry = GameRun.Popup();
            // With its spaces this input is eight characters, and without them it is six. Either
            // way it lies in the 6 to 12 range and reaches the server.
            entry.GetComponentInChildren<ChangeDevicePopup>().inputPasswd.text = " abcdef ";
            GameRun.TapPopup(entry, ConfirmButtonType.YesBtn);
            run.Until(() => GameRun.Popup() != null && GameRun.Popup().title.text == LanguageJP.MENU_CHANGE_DEVICE_FIRSTLOGIN_TITLE, "the first-set answer");
            Assert.Equal(1, PlayerDataGetter.GetPlayer().has_pw);
            // The migration code kept in the player data must equal the one Register returned.
            Assert.Equal(code, PlayerDataGetter.GetPlayer().migration_code);

            // a code of nine characters that is not a number is refused here, not sent
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            // The menu page's old-device button opens the same ChangeDeviceMigrate input that the
            // title uses.
            GameRun.Tap(page.oldBtn);
            ChangeDeviceMigrate migrate = GameRun.Popup().GetComponentInChildren<ChangeDeviceMigrate>();
            migrate.IDInput.text = "12345678a";
            migrate.PassInput.text = "abcdef";
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            Assert.Equal(LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_FAILURE_TITLE, GameRun.Popup().title.text);
            Assert.Equal(0, run.Count("POST /api/player/migration"));
        }

        /// <summary>
        /// Turns the password's UTF-8 bytes into Base64, the form Register takes.
        /// </summary>
        private static string Base64(string password)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(password));
        }
    }
}
