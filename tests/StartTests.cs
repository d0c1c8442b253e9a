using Game.StartSplash;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void Probe() => Isolated.Run(typeof(StartTests), nameof(ProbeBody));

        private static void ProbeBody()
        {
            GameRun run = GameRun.Start();
            EngineHost.RunFrames(300);
            GameRun.Tap(GameRun.Find<Game.StartSplash.StartBumper>().startButton);
            EngineHost.RunFrames(600);
            System.Console.WriteLine(string.Join("\n", run.Server.Requests));
            System.Console.WriteLine(string.Join("\n", EngineHost.Log));
            foreach (var e in EngineHost.Exceptions) System.Console.WriteLine("EXC " + e);
            Dump(Game.Common.Scene.SceneConstant.canvas.transform, 0);
        }

        private static void Dump(Transform t, int depth)
        {
            System.Console.WriteLine(new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + " [" + string.Join(",", System.Array.ConvertAll(t.GetComponents<Component>(), c => c.GetType().Name)) + "]");
            for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), depth + 1);
        }
    }
}
