using System.Linq;
using Game.Common.Data;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.MyPage;
using Game.Main.StoryPage;
using Game.Scenario;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>J17 to J30: the story from My Page's story button.</summary>
    public class StoryTests
    {
        [Fact]
        public void Free_ticket_starts_the_chapter_and_a_choice_moves_favor() => Isolated.Run(typeof(StoryTests), nameof(PlayAndChoose));

        private static void PlayAndChoose()
        {
            GameRun run = StoryRun.NewPlayer();
            StoryRun.TapStory(run);
            GameRun.Tap(StoryRun.UseButton(run));
            StoryRun.PlayToEnd(run, "ut_c801_001");
            Assert.Equal(2, PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num);
            StoryRun.Choose(run, "一緒に歌おう");
            StoryRun.PlayToEnd(run, "ut_c801_002");
            run.Until(() => GameRun.Find<FanCheckPoint>() != null, "the fan checkpoint after the chapter");
            Assert.Equal(new[] { 10, 0 }, PlayerDataGetter.GetPlayerCharacterList().OrderBy(c => c.m_character_id).Select(c => c.favor_point));
            Assert.Equal(801, PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_check_point_id);
        }
    }
}

