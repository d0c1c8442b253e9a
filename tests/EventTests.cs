using System;
using System.Globalization;
using System.Linq;
using Game.Common.Assetbundle;
using Game.Common.Scene;
using Game.Events.Jacket;
using Game.Events.MyPage;
using Game.Events.Prologue;
using Game.Events.Ranking;
using Game.Main.MyPage;
using Game.Main.Prologue;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>J13 and J51 to J55 (events from My Page's news banner) and J68 (an event that expires while the player plays).</summary>
    public class EventTests
    {
        [Fact]
        public void Banner_before_the_events_dates_opens_its_before_page() => Isolated.Run(typeof(EventTests), nameof(Before));

        private static void Before()
        {
            GameRun run = GameRun.Start();
            ClockTo(run.Server, "2037-05-15 12:00:00");
            run.SignUp();
            TapBanner(run);
            run.Until(() => GameRun.Find<WebViewObject>() != null, "the event's before page");
            Assert.Contains("event/1203/before.html", GameRun.Find<WebViewObject>().Url);
            Assert.Equal(0, run.Count("POST /api/event/info"));
        }

        [Fact]
        public void Banner_after_the_events_dates_opens_its_ranking() => Isolated.Run(typeof(EventTests), nameof(After));

        private static void After()
        {
            GameRun run = GameRun.Start();
            ClockTo(run.Server, "2021-01-10 12:00:00");
            run.SignUp();
            TapBanner(run);
            run.Until(() => GameRun.Find<EventRanking>() != null && run.Count("POST /api/rank/event") == 1, "the event's ranking");
            Assert.Equal(1201, EventInstance.GetInstance().currentEventId);
        }

        [Fact]
        public void Banner_during_the_event_enters_it_with_a_chosen_character() => Isolated.Run(typeof(EventTests), nameof(During));

        private static void During()
        {
            GameRun run = GameRun.Start();
            run.SignUp();
            Enter(run, 1202);
            Assert.Equal(1202, EventInstance.GetInstance().GetCurrentEventCharacter().m_event_character_id);
            Assert.True(EventInstance.GetInstance().isEvent);
        }

        [Fact]
        public void A_reply_saying_the_event_ended_takes_the_player_back_to_my_page() => Isolated.Run(typeof(EventTests), nameof(Expiry));

        private static void Expiry()
        {
            GameRun run = GameRun.Start();
            run.SignUp();
            Enter(run, 1201);
            ClockTo(run.Server, "2037-01-01 00:00:00");
            GameRun.Tap(GameRun.Find<EventMyPage>().liveButton);
            run.Until(() => GameRun.Find<EventMyPage>() == null && GameRun.Find<MyPage>() != null, "My Page again");
            Assert.False(EventInstance.GetInstance().isEvent);
        }

        /// <summary>Moves the stand-in's clock to that local time.</summary>
        internal static void ClockTo(GameServerStandIn server, string localTime)
        {
            DateTime target = DateTime.Parse(localTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
            server.MoveClock((int)(new DateTimeOffset(target).ToUnixTimeSeconds() - DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
        }

        /// <summary>Taps My Page's event banner once its image is set.</summary>
        internal static void TapBanner(GameRun run)
        {
            InformationThumb banner = null;
            run.Until(() => (banner = Banner()) != null, "the event banner");
            GameRun.Tap(banner.button);
        }

        internal static InformationThumb Banner()
        {
            InformationTask task = GameRun.Find<InformationTask>();
            return task == null ? null : task.eventsContainer.GetComponentsInChildren<InformationThumb>().FirstOrDefault();
        }

        /// <summary>From My Page's banner into the running event with that character, up to the event My Page.</summary>
        internal static void Enter(GameRun run, int eventCharacterId)
        {
            TapBanner(run);
            run.Until(() => GameRun.Find<EventCharacterSelect>() != null, "the event's character select");
            EngineHost.RunFrames(5);
            CharacterItem item = GameRun.Find<EventCharacterSelect>().container.GetComponentsInChildren<CharacterItem>().First(i => i.eventCharacter.id == eventCharacterId);
            GameRun.Pick(item);
            run.Until(() => GameRun.Find<EventMyPage>() != null, "the event My Page");
            EngineHost.RunFrames(5);
        }
    }
}
