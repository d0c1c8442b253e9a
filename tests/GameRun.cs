// Test helper: the game started from scene 0 as the example builds it, against a server
// stand-in on loopback, with its own data folder; frames are pumped until a condition holds.
using System;
using System.IO;
using Game.Common.Scene;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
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

        public static GameObject Page(string name)
        {
            Transform page = SceneConstant.sceneContainer.pageContainer.Find(name);
            return page == null ? null : page.gameObject;
        }

        public static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        public static void Tap(Button button)
        {
            button.onClick.Invoke();
        }
    }
}
