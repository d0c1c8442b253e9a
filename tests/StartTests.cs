using System.Linq;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Prologue;
using Game.Prologue;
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
            run.Until(() => GameRun.Find<StartBumper>() != null && GameRun.Find<StartTop>() != null && GameRun.Find<StartTop>().gameObject.activeSelf, "title");
            EngineHost.RunFrames(260);
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => GameRun.Find<ProloguePage>() != null, "prologue");
            EngineHost.RunFrames(2);
            GameRun.Tap(GameRun.Find<ProloguePage>().prologue);
            run.Until(() => GameRun.Find<NameEntry>() != null, "name entry");
            EngineHost.RunFrames(120);
            NameEntry entry = GameRun.Find<NameEntry>();
            GameRun.Tap(entry.SetNameBtn);
            GameRun.Tap(entry.EnterBtn);
            run.Until(() => GameRun.Find<CharacterSelect>() != null, "character select");
            EngineHost.RunFrames(70);
            CharacterSelect select = GameRun.Find<CharacterSelect>();
            foreach (CharacterItem item in select.container.GetComponentsInChildren<CharacterItem>().Take(2))
            {
                GameRun.Tap(item.selectBtn);
                EngineHost.RunFrames(2);
                ConfirmBtn yes = GameRun.Find<ConfirmBtn>();
                GameRun.Tap(yes.button);
                EngineHost.RunFrames(2);
            }
            GameRun.Tap(select.okBtn);
            EngineHost.RunFrames(2);
            GameRun.Tap(GameRun.Find<ConfirmBtn>().button);
            run.Until(() => Application.loadedLevel == 2, "main scene");
            EngineHost.RunFrames(10);
            System.Console.WriteLine(string.Join("\n", run.Server.Requests));
            foreach (var e in EngineHost.Exceptions) System.Console.WriteLine("EXC " + e);
            Dump(SceneConstant.canvas.transform, 0);
        }

        private static void Dump(Transform t, int depth)
        {
            System.Console.WriteLine(new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + " [" + string.Join(",", System.Array.ConvertAll(t.GetComponents<Component>(), c => c.GetType().Name)) + "]");
            for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), depth + 1);
        }
    }
}
