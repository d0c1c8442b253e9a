/*
 * Tests reach the game's events through My Page's news banner, the event screens, and jobs that
 * have no screen, against a server whose clock each test moves. Each fact passes the name of a
 * private static body to Isolated.Run. A body starts a GameRun, sets the clock with ClockTo, signs
 * up, then taps through pages and waits with run.Until, checking request counts by route.
 * EventTests' helpers ClockTo, Banner, TapBanner and Enter are also used by ScreenlessTests and
 * EventStoryTests. EventStoryTests adds ToEventMyPage, Battle and ReadChapter to chain the story
 * and live pages.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Game.Common.Factory;
using Game.Main.Menu;
using Game.Scenario;
using Game.StartSplash;
using Game.Util;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game.Common.Data;
using Game.Common.MyJacketImage;
using Game.Events.Live;
using Game.Events.StoryPage;
using Game.Main.Jacket;
using Game.Main.Live;
using Game.Main.Ranking;
using Game.Common.Assetbundle;
using Game.Common.Scene;
using Game.Events.Jacket;
using Game.Events.MyPage;
using Game.Events.Prologue;
using Game.Events.Ranking;
using Game.Main.MyPage;
using Game.Main.StoryPage;
using Game.Main.Prologue;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Events from My Page's news banner, and an event that expires while the player plays.</summary>
    public class EventTests
    {
        [Fact]
        public void Banner_before_the_events_dates_opens_its_before_page() => Isolated.Run(typeof(EventTests), nameof(Before));

        private static void Before()
        {
            GameRun run = GameRun.Start();
            // The clock is moved before sign-up, so the banner shown on My Page is picked at that
            // time.
            ClockTo(run.Server, "2037-05-15 12:00:00");
            run.SignUp();
            TapBanner(run);
            run.Until(() => GameRun.Find<WebViewObject>() != null, "the event's before page");
            Assert.Contains("event/1203/before.html", GameRun.Find<WebViewObject>().Url);
            // Before the event's dates, the banner opens the before page in a web view and never
            // asks for event info.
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
            // After the event's dates, the banner leads to the ranking, which is asked for exactly
            // once and reports event 1201 as current.
            run.Until(() => GameRun.Find<EventRanking>() != null && run.Count("POST /api/rank/event") == 1, "the event's ranking");
            Assert.Equal(1201, EventInstance.GetInstance().currentEventId);
        }

        [Fact]
        public void Banner_during_the_event_enters_it_with_a_chosen_character() => Isolated.Run(typeof(EventTests), nameof(During));

        private static void During()
        {
            GameRun run = GameRun.Start();
            ClockTo(run.Server, "2027-06-15 12:00:00");
            run.SignUp();
            // During the event, Enter picks the character with this id on the character select.
            Enter(run, 1202);
            Assert.Equal(1202, EventInstance.GetInstance().GetCurrentEventCharacter().m_event_character_id);
            Assert.True(EventInstance.GetInstance().isEvent);
        }

        [Fact]
        public void A_reply_saying_the_event_ended_takes_the_player_back_to_my_page() => Isolated.Run(typeof(EventTests), nameof(Expiry));

        private static void Expiry()
        {
            GameRun run = GameRun.Start();
            ClockTo(run.Server, "2036-12-31 12:00:00");
            run.SignUp();
            Enter(run, 1201);
            // 24 * 3600 is 86400 seconds, one day ahead after entering the event. The next live
            // tap gets the reply that the event ended.
            run.Server.MoveClock(24 * 3600);
            GameRun.Tap(GameRun.Find<EventMyPage>().liveButton);
            run.Until(() => GameRun.Find<EventMyPage>() == null && GameRun.Find<MyPage>() != null, "My Page again");
            // The player is back on My Page and is no longer in an event.
            Assert.False(EventInstance.GetInstance().isEvent);
        }

        /// <summary>Moves the stand-in's clock to that local time.</summary>
        internal static void ClockTo(GameServerStandIn server, string localTime)
        {
            // The text is read as local time in the invariant culture. Taking the target's Unix
            // seconds minus the current Unix seconds gives the move in seconds, so a target one
            // hour from now gives 3600.
            DateTime target = DateTime.Parse(localTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
            server.MoveClock((int)(new DateTimeOffset(target).ToUnixTimeSeconds() - DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
        }

        /// <summary>Taps My Page's event banner once its image is set.</summary>
        internal static void TapBanner(GameRun run)
        {
            InformationThumb banner = null;
            // The condition stores each lookup in banner as a side effect, so the thumb that ended
            // the wait is the one tapped.
            run.Until(() => (banner = Banner()) != null, "the event banner");
            GameRun.Tap(banner.button);
        }

        internal static InformationThumb Banner()
        {
            InformationTask task = GameRun.Find<InformationTask>();
            // Returns null while My Page's InformationTask is absent, or while its events
            // container holds no InformationThumb. Otherwise it returns the first thumb.
            return task == null ? null : task.eventsContainer.GetComponentsInChildren<InformationThumb>().FirstOrDefault();
        }

        /// <summary>From My Page's banner into the running event with that character, up to the event My Page.</summary>
        internal static void Enter(GameRun run, int eventCharacterId)
        {
            TapBanner(run);
            run.Until(() => GameRun.Find<EventCharacterSelect>() != null, "the event's character select");
            EngineHost.RunFrames(5);
            // First throws when no character item has that id, which fails the test at this step.
            CharacterItem item = GameRun.Find<EventCharacterSelect>().container.GetComponentsInChildren<CharacterItem>().First(i => i.eventCharacter.id == eventCharacterId);
            GameRun.Pick(item);
            run.Until(() => GameRun.Find<EventMyPage>() != null, "the event My Page");
            // The five frames after each wait let the newly opened page finish its setup before
            // the caller looks inside it.
            EngineHost.RunFrames(5);
        }
    }
}

namespace Tests
{
    /// <summary>The jobs without a screen: bundles on demand, KPI, FOX, notifications, debug-player tools.</summary>
    public class ScreenlessTests
    {
        [Fact]
        public void A_banner_sprite_comes_from_its_bundle_and_then_from_the_pool() => Isolated.Run(typeof(ScreenlessTests), nameof(Bundles));

        /// <summary>
        /// During the event the banner's sprite is loaded from the newsEvent bundle, which then has
        /// to sit in AssetBundlePool.
        /// </summary>
        private static void Bundles()
        {
            GameRun run = GameRun.Start();
            EventTests.ClockTo(run.Server, "2027-06-15 12:00:00");
            run.SignUp();
            InformationThumb banner = null;
            run.Until(() => (banner = EventTests.Banner()) != null && banner.image.sprite != null, "the banner's sprite");
            Assert.NotNull(AssetBundlePool.Get("newsEvent"));

            // once pooled, the bundle no longer needs its file
            File.Delete(Path.Combine(EngineHost.DataDir, "Resources", "Data", "newsEvent.assetbundle"));
            // A new setter and image outside any page ask for event_1202 from the same bundle.
            // With the file deleted, a sprite here can only have come from the pool.
            Image image = new GameObject("image").AddComponent<Image>();
            new GameObject("setter").AddComponent<AssetBundleSpriteSetter>().CreateSprite("newsEvent", "event_1202", image);
            Assert.NotNull(image.sprite);
        }

        [Fact]
        public void Sign_in_queues_one_notification_and_tracks_the_session() => Isolated.Run(typeof(ScreenlessTests), nameof(SignIn));

        private static void SignIn()
        {
            GameRun run = GameRun.Start();
            run.StartRegistered();
            run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene");
            // Exactly one LocalNotification line must be logged by the time Main loads, along with
            // the FOX session start and the remote notification registration line as written.
            Assert.Single(EngineHost.Log, line => line.StartsWith("LocalNotification scheduled at"));
            Assert.Contains("FoxPlugin: sendStartSession", EngineHost.Log);
            Assert.Contains("FoxPlugin: registerForRemoteNotifications YOUR_PUSH_SENDER_ID", EngineHost.Log);
        }

        [Fact]
        public void Kpi_login_a_day_after_the_last_continues_the_run() => Isolated.Run(typeof(ScreenlessTests), nameof(Kpi));

        private static void Kpi()
        {
            GameRun run = GameRun.Start();
            // The last login is yesterday in yyyy-MM-dd form and the run of days is 3. So a login
            // today continues the run, giving 3 + 1 = 4, and moves the last login to today.
            PlayerPrefs.SetString("kpi_last_login", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
            PlayerPrefs.SetString("kpi_continuity", "3");
            run.StartRegistered();
            // The wait ends after one kpi post, once the pending records no longer contain hash,
            // which is taken as the server's answer having been handled.
            run.Until(() => run.Count("POST /common/api/kpi") == 1 && !PlayerPrefs.GetString("kpi_pending").Contains("hash"), "the login records acknowledged");
            Assert.Equal("4", PlayerPrefs.GetString("kpi_continuity"));
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("kpi_last_login"));
        }

        [Fact]
        public void A_debug_players_sign_in_shows_the_tools_and_scenario_test_plays_a_scenario() => Isolated.Run(typeof(ScreenlessTests), nameof(DebugPlayer));

        private static void DebugPlayer()
        {
            GameRun run = GameRun.Start();
            var (device, _) = GameRun.Register(run.Server);
            // The server marks the device as a debug player before the sign-in, so the sign-in's
            // answer turns on the debug tools.
            run.Server.MarkDebugPlayer(device);
            AppSystemInfo.PlayerDeviceOveride(device);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene");
            Assert.True(GameConstant.IS_DEBUGPLAYER);
            Assert.NotNull(SceneConstant.debuger.transform.FindChild("FPS"));
            Assert.NotNull(SceneConstant.debuger.transform.FindChild("ExceptionCatcher"));

            EngineHost.RunFrames(5);
            Menu menu = run.ToMenu();
            Assert.True(menu.scenarioTestBtn.gameObject.activeSelf);
            GameRun.Tap(menu.scenarioTestBtn);
            run.Until(() => GameRun.Find<ScenarioTest>() != null, "the scenario test page");
            EngineHost.RunFrames(2);
            ScenarioTest page = GameRun.Find<ScenarioTest>();
            // The type field takes the album member of ScenarioFunctionType as its integer text.
            // The path and name pick the scenario whose end is awaited in the log.
            page.type.text = ((int)ScenarioFunctionType.album).ToString();
            page.path.text = "c01";
            page.name.text = "ut_c01_001";
            GameRun.Tap(page.playBtn);
            run.Until(() => EngineHost.Log.Contains("AdvEngine: end of scenario \"ut_c01_001\""), "the scenario played");
        }
    }
}
namespace Tests
{
    public class EventStoryTests
    {
        [Fact]
        public void Event_story_reaches_its_checkpoint_passes_it_with_live_points_and_ends() => Isolated.Run(typeof(EventStoryTests), nameof(Story));

        private static void Story()
        {
            GameRun run = GameRun.Start();
            EventTests.ClockTo(run.Server, "2027-06-15 12:00:00");
            // A second player entered with character 1202 gives the event live page a guest to
            // battle. In Live, the ranking's zero points belong to this player.
            var (rival, _) = GameRun.Register(run.Server);
            Post(run.Server, "/api/event/entry", "{\"m_event_id\":1202,\"m_event_character_id\":1202}", rival);
            run.SignUp();
            EventTests.Enter(run, 1201);
            ReadChapter(run);
            run.Until(() => GameRun.Find<EventNormalCheckPoint>() != null, "the event checkpoint");
            EngineHost.RunFrames(5);
            // Reading the first chapter ends at the checkpoint. The log shows that chapter's
            // scenario played to its end.
            Assert.Contains("AdvEngine: end of scenario \"ut_e1202_1201_01\"", EngineHost.Log);
            // no event points yet: the checkpoint's goal (10) is not met
            Assert.False(GameRun.Find<EventNormalCheckPoint>().checkButton.gameObject.activeSelf);

            // One battle earns the points the checkpoint asks for.
            GameRun.Tap(GameRun.Find<EventNormalCheckPoint>().liveBtn);
            Battle(run);
            ToEventMyPage(run);
            // at a checkpoint the story button goes straight to it
            GameRun.Tap(GameRun.Find<EventMyPage>().scenarioButton);
            run.Until(() => GameRun.Find<EventNormalCheckPoint>() != null, "the event checkpoint again");
            EngineHost.RunFrames(5);
            EventNormalCheckPoint checkPoint = GameRun.Find<EventNormalCheckPoint>();
            Assert.True(checkPoint.checkButton.gameObject.activeSelf);
            GameRun.Tap(checkPoint.checkButton);
            // the clear animation's end event
            GameRun.Find<MissionClearAnim>().End();
            run.Until(() => run.Count("POST /api/scenario/event_checkpoint") == 1 && GameRun.Find<EventTicketCheck>() != null, "the next chapter's ticket page");
            EngineHost.RunFrames(5);
            // Passing the checkpoint posts it once and moves the character on to chapter 2.
            Assert.Equal(2, PlayerDataGetter.GetCurrentEventCharacterProgress().m_event_chapter_index);

            ReadChapter(run);
            // The count of two event_end posts means one for each chapter read.
            run.Until(() => run.Count("POST /api/scenario/event_end") == 2 && GameRun.Find<EventScenarioEndPage>() != null, "the story's end page");
            GameRun.Find<EventScenarioEndPage>().OnPointerClick(new PointerEventData(EventSystem.current));
            run.Until(() => GameRun.Find<EventMyPage>() != null, "the event My Page after the last chapter");
            EngineHost.RunFrames(5);
            // Clicking the end page returns to the event My Page with the story marked finished
            // and its clear button shown.
            Assert.Equal(1, EventInstance.GetInstance().GetCurrentEventCharacter().has_finished);
            Assert.True(GameRun.Find<EventMyPage>().scenarioClearButton.gameObject.activeSelf);
        }

        [Fact]
        public void Event_live_against_an_entered_player_counts_points_into_the_ranking() => Isolated.Run(typeof(EventStoryTests), nameof(Live));

        private static void Live()
        {
            GameRun run = GameRun.Start();
            EventTests.ClockTo(run.Server, "2027-06-15 12:00:00");
            var (rival, _) = GameRun.Register(run.Server);
            Post(run.Server, "/api/event/entry", "{\"m_event_id\":1202,\"m_event_character_id\":1202}", rival);
            run.SignUp();
            EventTests.Enter(run, 1201);
            GameRun.Tap(GameRun.Find<EventMyPage>().liveButton);
            Battle(run);
            // A single win gives 10 event points and leaves 80 AP.
            Assert.Equal(10, EventInstance.GetInstance().GetCurrentEventCharacter().point);
            Assert.Equal(80, PlayerDataGetter.GetPlayer().player_login_info.ap);

            ToEventMyPage(run);
            GameRun.Tap(GameRun.Find<EventMyPage>().rankingButton);
            run.Until(() => run.Count("POST /api/rank/event") == 1 && PlayerDataGetter.GetEventRankingDictionary() != null, "the event ranking");
            EngineHost.RunFrames(5);
            // Sorted by rank, this player's 10 points come first and the entered guest's 0 comes
            // second. The player's own rank info must agree.
            var ranking = PlayerDataGetter.GetEventRankingDictionary().Values.OrderBy(r => r.rank).ToList();
            Assert.Equal(new[] { 10, 0 }, ranking.Select(r => r.total_point));
            Assert.Equal(PlayerDataGetter.GetPlayer().id, ranking[0].player_id);
            Assert.Equal(1, PlayerDataGetter.GetOneselfEventRankingInfo().rank);
            GameRun.Tap(GameRun.Find<EventRanking>().oneSelfRankingBtn);
            Assert.NotNull(GameRun.Find<EventRankingOwnDetail>());
        }

        [Fact]
        public void Event_jacket_edit_saves_the_event_characters_parts() => Isolated.Run(typeof(EventStoryTests), nameof(Jacket));

        private static void Jacket()
        {
            // NewPlayer runs the callback with the server and the new device id, so the clock and
            // the gift of item 602 are in place before the game asks.
            GameRun run = StoryRun.NewPlayer((server, device) =>
            {
                EventTests.ClockTo(server, "2027-06-15 12:00:00");
                server.GiveItem(2, 0, 602, 1);
            });
            EventTests.Enter(run, 1202);
            GameRun.Tap(GameRun.Find<EventMyPage>().jacketButton);
            run.Until(() => GameRun.Find<EventJacketEdit>() != null, "the event jacket edit");
            EngineHost.RunFrames(5);
            EventJacketEdit edit = GameRun.Find<EventJacketEdit>();
            // the scene tab's toggle turned on, as its TabButton hands it to the page; its first kind, the sparkle effect (602), put on
            edit.transform.Find("Event_Scene_Btn").GetComponent<TabButton>().ToggleOnValueChangedHandler(true);
            EngineHost.RunFrames(5);
            // Clicking the thumb whose material id is 602 puts it on, and saving must post
            // event_edit once.
            edit.tabContainer.GetComponentsInChildren<JacketMakingThumb1>().First(t => t.playerItem.jacketMaterial.id == 602).OnPointerClick(new PointerEventData(EventSystem.current));
            EngineHost.RunFrames(2);
            GameRun.Tap(edit.saveBtn);
            run.Until(() => GameRun.Popup() != null, "the save's answer");
            Assert.Equal(1, run.Count("POST /api/jacket/event_edit"));
            Assert.Equal(Game.Common.Language.LanguageJP.SAVE_COMPLETE, GameRun.Popup().textField.text);
            // The saved effect material is read back from the current event character.
            Assert.Equal(602, EventInstance.GetInstance().GetCurrentEventCharacter().effect_m_jacket_material_id);
        }

        [Fact]
        public void Event_jacket_checkpoint_passes_with_its_material_worn() => Isolated.Run(typeof(EventStoryTests), nameof(JacketCheckPoint));

        private static void JacketCheckPoint()
        {
            // カナ's first chapter read to its jacket checkpoint, its making material held and worn
            GameRun run = StoryRun.NewPlayer((server, device) =>
            {
                // The entry's reply lists the new event character. Its id is read out to address
                // the jacket edit that follows.
                int id = (int)GameRun.Post(server, "/api/event/entry", "{\"m_event_id\":1202,\"m_event_character_id\":1202}", device)["UPDATE_INFO"]["event_character_list"][0]["id"];
                server.GiveItem(3, 0, 1240, 1);
                Post(server, "/api/jacket/event_edit", "{\"m_event_id\":1202,\"event_character_id\":" + id + ",\"body_m_jacket_material_id\":1211,\"face_m_jacket_material_id\":1212,\"making_m_jacket_material_id\":1240}", device);
                Post(server, "/api/scenario/event_start", "{\"m_event_id\":1202}", device);
                // The first chapter's scenario is started and ended through the API, so the game
                // opens at the jacket checkpoint.
                Post(server, "/api/scenario/event_end", "{\"m_event_id\":1202,\"m_scenario_id\":1203}", device);
            });
            // The entry was already posted in the setup, so the banner is followed straight to the
            // event My Page with no character select.
            EventTests.TapBanner(run);
            GameRun.Tap(StoryRun.Page<EventMyPage>(run, "the event My Page").scenarioButton);
            StoryRun.Page<JacketCheckMaterialThumb>(run, "the checkpoint's material").OnPointerClick(new PointerEventData(EventSystem.current));
            JacketAchieveCheckPoint page = StoryRun.Page<JacketAchieveCheckPoint>(run, "the material worn");
            Assert.True(page.checkPanel.activeSelf);
            GameRun.Tap(page.checkBtn);
            // After the check is tapped, the clear animation is ended as in Story. The checkpoint
            // post then moves the story on to chapter 2.
            StoryRun.EndAnimation(run);
            run.Until(() => run.Count("POST /api/scenario/event_checkpoint") == 1 && GameRun.Find<EventTicketCheck>() != null, "the next chapter's ticket page");
            Assert.Equal(2, PlayerDataGetter.GetCurrentEventCharacterProgress().m_event_chapter_index);
        }

        /// <summary>
        /// Back to the event My Page as the checkpoint pages open it (the side menu's button does nothing here: its
        /// current page is still the event My Page that the live page replaced).
        /// </summary>
        private static void ToEventMyPage(GameRun run)
        {
            // A new event My Page is pushed onto the scene's page container, and the next lines
            // wait for it and let it set up.
            StackViewFactory.Create("Game/Events/MyPage/Prefab/EventMyPage", SceneConstant.sceneContainer.pageContainer, true);
            run.Until(() => GameRun.Find<EventMyPage>() != null, "the event My Page");
            EngineHost.RunFrames(5);
        }

        /// <summary>From the event live page (its guest list asked): a battle against the first guest, up to its result.</summary>
        private static void Battle(GameRun run)
        {
            run.Until(() => GameRun.Find<EventLive>() != null, "the event live page");
            EngineHost.RunFrames(5);
            // Taps the button of the first CustomerJacketImage under the guest list's parent, then
            // confirms the battle on the LiveVSConfirm page.
            GameRun.Tap(GameRun.Find<EventLive>().customerJacketImageParent.GetComponentInChildren<CustomerJacketImage>().button);
            EngineHost.RunFrames(2);
            GameRun.Tap(GameRun.Find<LiveVSConfirm>().startVSBtn);
            run.Until(() => GameRun.Find<EventLiveResult>() != null, "the event live result");
            EngineHost.RunFrames(5);
        }

        /// <summary>From the event My Page or the ticket page: use a ticket and read the chapter's scenario.</summary>
        private static void ReadChapter(GameRun run)
        {
            // The scenario button is only tapped when the ticket page is not already open, so the
            // helper also works after a checkpoint has opened that page.
            if (GameRun.Find<Game.Events.StoryPage.EventTicketCheck>() == null)
            {
                GameRun.Tap(GameRun.Find<EventMyPage>().scenarioButton);
                run.Until(() => GameRun.Find<Game.Events.StoryPage.EventTicketCheck>() != null, "the event ticket page");
            }
            // The ticket page gets a fixed 200 frames before the first Button in its container is
            // tapped.
            EngineHost.RunFrames(200);
            GameRun.Tap(GameRun.Find<Game.Events.StoryPage.EventTicketCheck>().container.GetComponentInChildren<UnityEngine.UI.Button>());
        }

        private static void Post(GameServerStandIn server, string route, string body, string deviceId)
        {
            // Fails the test when the server's JSON reply carries a code, so a setup request that
            // goes wrong stops the test here.
            Assert.Null(GameRun.Post(server, route, body, deviceId)["code"]);
        }
    }
}
