/*
 * Runs two start scenarios, each in its own Isolated.Run. The first follows the game from the
 * splash, loaded behind the loading screen, to the title. It then taps start, which leads to the
 * intro and the system-info post. The second opens the data-takeover popup, restarts the game, and
 * checks that the rebuilt UI tree holds only a fresh set of containers and pages.
 */
using System.Linq;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.StartSplash;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The start to the title, and the restart that the server codes and migration use.</summary>
    public class StartTests
    {
        [Fact]
        public void Title_follows_the_prompt_and_its_start_button_plays_the_intro_once() => Isolated.Run(typeof(StartTests), nameof(Title));

        private static void Title()
        {
            GameRun run = GameRun.Start();
            // the splash scene loads behind the loading screen
            EngineHost.RunFrames(1);
            // After a single frame the loading screen is already a child of the UI container,
            // while the splash is still loading behind it.
            Assert.NotNull(SceneConstant.UIContainer.transform.FindChild("LongLoadingUI"));
            EngineHost.RunFrames(200);
            StartBumper bumper = GameRun.Find<StartBumper>();
            // Until ToTitle the bumper shows its prompt text and no StartTop is found; after
            // ToTitle the same bumper's text is hidden.
            Assert.True(bumper.text.activeSelf);
            Assert.Null(GameRun.Find<StartTop>());
            run.ToTitle();
            Assert.False(bumper.text.activeSelf);

            GameRun.Tap(bumper.startButton);
            // The PlayerPrefs key is already stored and the media player found right after the
            // tap, before Until waits for exactly one system-info post.
            Assert.Equal("saved", PlayerPrefs.GetString("cg_key"));
            Assert.NotNull(GameRun.Find<MedaiPlayerSampleGUI>());
            run.Until(() => run.Count("POST /api/player/systeminfo") == 1, "the intro's end goes on with the start");
        }

        [Fact]
        public void Restart_leaves_none_of_the_old_sessions_objects() => Isolated.Run(typeof(StartTests), nameof(Restart));

        private static void Restart()
        {
            GameRun run = GameRun.Start();
            run.ToTitle();
            StartBumper oldBumper = GameRun.Find<StartBumper>();
            GameRun.Tap(oldBumper.dataTakeoverBtn);
            Assert.NotNull(GameRun.Popup());

            SceneConstant.gameStartup.Restart();
            EngineHost.RunFrames(5);
            run.ToTitle();

            Assert.Null(GameRun.Popup());
            // Unity's overloaded equality makes this true once the restart has destroyed the old
            // bumper, even though the C# reference is still held.
            Assert.True(oldBumper == null);
            Assert.Equal(new[] { "SceneContainer", "ScenarioContainer", "AnimeEffectContainer", "Mask" }, Names(SceneConstant.UIContainer.transform));
            Assert.Equal(new[] { "Bg", "StartBumper" }, Names(SceneConstant.sceneContainer.pageContainer));
        }

        private static string[] Names(Transform parent)
        {
            return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).name).ToArray();
        }
    }
}
