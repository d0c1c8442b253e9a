// Test helper: the game started from scene 0 as the example builds it, against a server
// stand-in on loopback, with its own data folder; frames are pumped until a condition holds, and
// a tap is the event system's: onClick only on an active, enabled and interactable button.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using Game.Common.Module;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Prologue;
using Game.Prologue;
using Game.StartSplash;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public sealed class GameRun
    {
        public GameServerStandIn Server { get; private set; }

        public static GameRun Start(GameServerStandIn server = null, string dataDir = null)
        {
            EngineHost.DataDir = dataDir ?? NewDataDir();
            GameRun run = new GameRun { Server = server };
            if (run.Server == null)
            {
                run.Server = new GameServerStandIn(EngineHost.ResourcesRoot);
                run.Server.Start();
            }
            Host.Scenes.Register(run.Server.BaseUrl);
            EngineHost.LoadScene(0);
            return run;
        }

        public static string NewDataDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public void Until(Func<bool> condition, string what, int maxFrames = 3000)
        {
            Assert.True(EngineHost.RunUntil(condition, maxFrames), "not reached: " + what + "\n" + string.Join("\n", EngineHost.Log));
        }

        public static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        /// <summary>A tap as the event system makes it: nothing on an inactive, disabled or non-interactable button or toggle.</summary>
        public static void Tap(IPointerClickHandler control)
        {
            control.OnPointerClick(new PointerEventData(EventSystem.current));
        }

        /// <summary>The title after the 4 s prompt: its StartTop is shown.</summary>
        public void ToTitle()
        {
            Until(() => Find<StartTop>() != null, "title");
        }

        /// <summary>The Menu page, opened from the side menu as a user does.</summary>
        public Game.Main.Menu.Menu ToMenu()
        {
            EngineHost.RunFrames(2);
            SideMenu side = SceneConstant.sceneContainer.header.sideMenu;
            Tap(side.handcaffs);
            Tap(side.menuBtn);
            Until(() => Find<Game.Main.Menu.Menu>() != null, "the menu");
            EngineHost.RunFrames(2);
            return Find<Game.Main.Menu.Menu>();
        }

        public int Count(string request)
        {
            return Server.Requests.Count(r => r == request);
        }

        /// <summary>The newest popup dialog, or null.</summary>
        public static ConfirmDlg Popup()
        {
            Transform ui = SceneConstant.UIContainer.transform;
            for (int i = ui.childCount - 1; i >= 0; i--)
            {
                if (ui.GetChild(i).name == "ConfirmDlg" && ui.GetChild(i).gameObject.activeInHierarchy)
                {
                    return ui.GetChild(i).GetComponents<ConfirmDlg>().FirstOrDefault();
                }
            }
            return null;
        }

        /// <summary>Taps the popup's button of that kind once its buttons are wired (next frame).</summary>
        public static void TapPopup(ConfirmDlg dlg, ConfirmButtonType type)
        {
            EngineHost.RunFrames(1);
            Tap(dlg.GetComponentsInChildren<ConfirmBtn>().First(b => b.confirmButtonType == type).button);
            EngineHost.RunFrames(1);
        }

        /// <summary>From the title of a first start to the name entry: start, prologue.</summary>
        public NameEntry ToNameEntry()
        {
            ToTitle();
            Tap(Find<StartBumper>().startButton);
            Until(() => Find<ProloguePage>() != null, "prologue");
            EngineHost.RunFrames(2);
            Tap(Find<ProloguePage>().prologue);
            Until(() => Find<NameEntry>() != null, "name entry");
            // a person takes a moment to type, and the prologue's closing fade ends meanwhile
            EngineHost.RunFrames(120);
            return Find<NameEntry>();
        }

        /// <summary>The whole sign-up of a new player (of those characters, else the first two), up to the Main scene.</summary>
        public void SignUp(params int[] characterIds)
        {
            NameEntry entry = ToNameEntry();
            Tap(entry.SetNameBtn);
            Tap(entry.EnterBtn);
            Until(() => Find<CharacterSelect>() != null, "character select");
            EngineHost.RunFrames(70);
            CharacterSelect select = Find<CharacterSelect>();
            foreach (CharacterItem item in select.container.GetComponentsInChildren<CharacterItem>().Where(i => characterIds.Length == 0 || characterIds.Contains(i.character.id)).Take(2))
            {
                Pick(item);
            }
            Tap(select.okBtn);
            EngineHost.RunFrames(1);
            TapPopup(Popup(), ConfirmButtonType.YesBtn);
            Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene");
        }

        /// <summary>A player already registered on this device taps start: download, then sign-in.</summary>
        public void StartRegistered()
        {
            Game.Util.AppSystemInfo.PlayerDeviceOveride(Register(Server).deviceId);
            ToTitle();
            Tap(Find<StartBumper>().startButton);
        }

        /// <summary>A tap on a character and Yes on its profile.</summary>
        public static void Pick(CharacterItem item)
        {
            Tap(item.selectBtn);
            EngineHost.RunFrames(1);
            ConfirmDlg profile = Popup();
            if (profile != null)
            {
                TapPopup(profile, ConfirmButtonType.YesBtn);
            }
        }

        /// <summary>
        /// A player registered from another device, straight through the server's routes; gives
        /// its device id and migration code.
        /// </summary>
        public static (string deviceId, int migrationCode) Register(GameServerStandIn server, string base64Password = null)
        {
            JsonNode signup = Post(server, "/api/player/signup", "{\"first_name\":\"sora\",\"last_name\":\"aoi\",\"m_character_id_1\":1,\"m_character_id_2\":2}", null);
            string deviceId = (string)signup["API_INFO"]["device_id"];
            if (base64Password != null)
            {
                Post(server, "/api/player/updatepw", "{\"password\":\"" + base64Password + "\"}", deviceId);
            }
            return (deviceId, (int)signup["UPDATE_INFO"]["player"]["migration_code"]);
        }

        public static JsonNode Post(GameServerStandIn server, string route, string body, string deviceId)
        {
            using (HttpClient client = new HttpClient())
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, server.BaseUrl + route) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
                if (deviceId != null)
                {
                    request.Headers.Add("Device-ID", deviceId);
                }
                return JsonNode.Parse(client.Send(request).Content.ReadAsStringAsync().Result);
            }
        }
    }
}
