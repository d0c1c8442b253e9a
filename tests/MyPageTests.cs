/*
 * Drives My Page and the screens around it, each test in a fresh load context. ToMyPage registers
 * a player over the server's routes and signs that player in from the title. Checks read UI text,
 * the client's player data, PlayerPrefs and the server's request log. Some tests also sign in
 * again over HTTP to see what the server stored. The news popup test runs three contexts in order
 * against one server and data folder, so PlayerPrefs written by one start are read by the next.
 * The AP and ticket tests move the server clock or rewrite time fields to test minute and day
 * boundaries.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Module;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Bonus;
using Game.Main.Menu;
using Game.Main.MyPage;
using Game.Main.Present;
using Game.Main.Status;
using Game.Main.StoryPage;
using Game.StartSplash;
using Game.Tutorial;
using Game.Util;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>My Page and the screens around it.</summary>
    public class MyPageTests
    {
        [Fact]
        public void My_page_shows_the_sign_in_counts_and_the_login_bonus_once() => Isolated.Run(typeof(MyPageTests), nameof(MyPageAndBonus));

        private static void MyPageAndBonus()
        {
            // The player comes from GameRun.Register with first name sora and last name aoi, hence
            // the header's name below.
            GameRun run = ToMyPage();
            run.Until(() => GameRun.Find<PlayerLoginBonus>() != null, "the login bonus");
            MyPage page = GameRun.Find<MyPage>();
            Header header = SceneConstant.sceneContainer.header;
            Player player = PlayerDataGetter.GetPlayer();
            Assert.Equal("sora aoi", header.userName.text);
            // The header shows paid and free coins summed with thousands separators: 1234 and 0
            // show as "1,234".
            Assert.Equal((player.coin + player.free_coin).ToString("#,0"), header.coin.text);
            Assert.Equal(player.money.ToString("#,0"), header.money.text);
            // Expected ticket and AP text for a player just registered on this server.
            Assert.Equal("5/5(5)", header.ticket.text);
            Assert.Equal("100", page.GetComponentInChildren<LiveAPPosition>().apValue.text);
            Assert.Equal("1", page.messageBox.text);
            Assert.True(page.presentBadge.activeSelf);
            // A count of 100 shows as "99", so the page caps the shown number at two digits.
            PlayerDataSetter.SetMessageBoxCount(100);
            page.SetMessageBoxCount();
            Assert.Equal("99", page.messageBox.text);

            PlayerLoginBonus bonus = GameRun.Find<PlayerLoginBonus>();
            Assert.Equal(string.Format(LanguageJP.PRESENT_LOGINBONUS_ITEMDETAIL_TITLE, 1), bonus.title.text);
            Assert.Equal("ストーリーチケット", bonus.bonusName.text);
            // While the bonus dialog is up, login_bonus in the kept sign-in response is already
            // null; the check after ReopenMyPage shows that no second bonus dialog appears.
            Assert.Null(PlayerData.playerSignInResponseData.apiInfo.login_bonus);
            bonus.BonusBtnConfirm();
            // isCanClick is waited on as well as the dialog itself before the days are read.
            run.Until(() => GameRun.Find<LoginBonusDlgScript>() != null && GameRun.Find<LoginBonusDlgScript>().isCanClick, "the month's bonus calendar");
            LoginBonusDlgScript calendar = GameRun.Find<LoginBonusDlgScript>();
            // Sorting by GameObject name gives a fixed order; exactly seven day cells are
            // expected.
            LoginBonusItemScript[] days = calendar.grid.GetComponentsInChildren<LoginBonusItemScript>().OrderBy(d => d.name).ToArray();
            Assert.Equal(7, days.Length);
            // the days in login_num order: the first is day 1's ticket, the one claimed today and the only one stamped
            Assert.Equal("Logbo_item_ticket", days[0].bonusitem.sprite.name);
            Assert.Equal(new[] { true, false, false, false, false, false, false }, days.Select(d => d.bonusGet.gameObject.activeSelf));
            GameRun.Tap(calendar.closeBtn);
            EngineHost.RunFrames(2);
            Assert.Null(GameRun.Find<LoginBonusDlgScript>());
            ReopenMyPage(run);
            // A new My Page shows no bonus again, which is the "once" in the test's name.
            Assert.Null(GameRun.Find<PlayerLoginBonus>());
        }

        [Fact]
        public void A_news_banner_and_the_info_button_open_their_web_pages() => Isolated.Run(typeof(MyPageTests), nameof(NewsBanner));

        private static void NewsBanner()
        {
            GameRun run = ToMyPage();
            // The banners are built in the news container of My Page's InformationTask; this
            // server offers two.
            InformationThumb[] banners = GameRun.Find<MyPage>().GetComponent<InformationTask>().newsContainer.GetComponentsInChildren<InformationThumb>();
            Assert.Equal(2, banners.Length);
            GameRun.Tap(banners[0].button);
            WebViewObject view = LoadedPage(run);
            // A random query follows each page URL, so only the prefix is compared; 701 is the
            // first banner's news id.
            Assert.StartsWith(run.Server.BaseUrl + "/webview/news_701.html?random=", view.Url);
            GameRun.Tap(GameRun.Find<WebViewDlg>().closeBtn);
            EngineHost.RunFrames(2);
            Assert.Null(GameRun.Find<WebViewObject>());

            GameRun.Tap(GameRun.Find<MyPage>().intoButton);
            WebViewObject notice = LoadedPage(run);
            Assert.StartsWith(run.Server.BaseUrl + "/webview/notice.html?random=", notice.Url);
            // The page's script bridge is called with "loginbonus": the web view closes and the
            // bonus dialog opens under the UI container.
            notice.CallFromJS("loginbonus");
            EngineHost.RunFrames(2);
            Assert.Null(GameRun.Find<WebViewObject>());
            // Single() also asserts that exactly one LoginBonusDlgScript sits on that object.
            LoginBonusDlgScript bonus = SceneConstant.UIContainer.transform.Find("LoginBonusDlg").GetComponents<LoginBonusDlgScript>().Single();
            run.Until(() => bonus.isCanClick, "the bonus dialog's days");
            Assert.Equal(7, bonus.grid.transform.childCount);
        }

        [Fact]
        public void The_news_popup_shows_once_a_day_across_sign_ins_and_stale_ids_are_cleaned()
        {
            // The server outlives all three contexts, so the player registered in the first is
            // signed in again by the others, and dataDir carries PlayerPrefs from one start to the
            // next.
            using (GameServerStandIn server = new GameServerStandIn(EngineHost.ResourcesRoot))
            {
                server.Start();
                string dataDir = GameRun.NewDataDir();
                Isolated.Run(typeof(MyPageTests), nameof(NewsFirstSignIn), server, dataDir);
                // The order matters: the first run stores news__701; false keeps that time, and
                // true moves it back a day.
                Isolated.Run(typeof(MyPageTests), nameof(NewsSignInAgain), server, dataDir, false);
                Isolated.Run(typeof(MyPageTests), nameof(NewsSignInAgain), server, dataDir, true);
            }
        }

        private static void NewsFirstSignIn(GameServerStandIn server, string dataDir)
        {
            GameRun run = GameRun.Start(server, dataDir);
            // An old id, 699, that this server's news list does not hold, with a stored time, so
            // its cleanup can be seen.
            PlayerPrefs.SetString("news_web_views", "699");
            PlayerPrefs.SetString("news__699", DateTime.Now.ToString());
            run.StartRegistered();
            run.Until(() => GameRun.Find<PlayerLoginBonus>() != null, "the login bonus");
            GameRun.Find<PlayerLoginBonus>().BonusBtnConfirm();
            run.Until(() => GameRun.Find<LoginBonusDlgScript>() != null && GameRun.Find<LoginBonusDlgScript>().isCanClick, "the bonus calendar");
            GameRun.Tap(GameRun.Find<LoginBonusDlgScript>().closeBtn);
            // Once the calendar closes the time for news 701 is stored; by then id 699's key is
            // gone and the id list holds only 701 and 702.
            run.Until(() => PlayerPrefs.HasKey("news__701"), "the popup time stored");
            Assert.False(PlayerPrefs.HasKey("news__699"));
            Assert.Equal("701,702", PlayerPrefs.GetString("news_web_views"));
            EngineHost.RunFrames(60);
            Assert.Null(GameRun.Find<WebViewDlg>());
        }

        private static void NewsSignInAgain(GameServerStandIn server, string dataDir, bool storedYesterday)
        {
            GameRun run = GameRun.Start(server, dataDir);
            // False keeps the time the previous run stored; true writes a time one day back.
            string stored = storedYesterday ? DateTime.Now.AddDays(-1).ToString() : PlayerPrefs.GetString("news__701");
            PlayerPrefs.SetString("news__701", stored);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => GameRun.Find<MyPage>() != null, "my page");
            // 120 frames give the popup time to open before it is looked for.
            EngineHost.RunFrames(120);
            WebViewDlg popup = GameRun.Find<WebViewDlg>();
            if (storedYesterday)
            {
                // With yesterday's time the popup opens for news 701 and the stored time is
                // rewritten to today.
                Assert.Equal(701, popup.NewsInfoId);
                Assert.Equal(DateTime.Now.Date, DateTime.Parse(PlayerPrefs.GetString("news__701")).Date);
            }
            else
            {
                // With today's time no popup opens and the stored value stays as it was.
                Assert.Null(popup);
                Assert.Equal(stored, PlayerPrefs.GetString("news__701"));
            }
        }

        [Fact]
        public void The_review_callback_gives_its_reward() => Isolated.Run(typeof(MyPageTests), nameof(Review));

        private static void Review()
        {
            GameRun run = ToMyPage();
            // The device id is kept for a sign-in over HTTP at the end, outside the client.
            string device = AppSystemInfo.GetPlayerDeviceId();
            // The second banner is news 702, the id that appears in the review key below.
            InformationThumb review = GameRun.Find<MyPage>().GetComponent<InformationTask>().newsContainer.GetComponentsInChildren<InformationThumb>()[1];
            GameRun.Tap(review.button);
            LoadedPage(run).CallFromJS("review");
            // Waits until exactly one review_reward POST has been made and the reward logic object
            // is gone.
            run.Until(() => run.Count("POST /api/player/review_reward") == 1 && GameRun.Find<BELReviewRewardLogic>() == null, "the review reward");
            // news_review_702 holding 1 marks the review reward as taken for that news id.
            Assert.Equal(1, PlayerPrefs.GetInt("news_review_702"));
            Assert.Null(GameRun.Find<WebViewObject>());
            Assert.Null(GameRun.Popup());
            JsonNode signIn = Post(run.Server, "/api/player/signin", new JsonObject { ["device_id"] = device });
            // A fresh sign-in reports 2 messages, one more than the 1 My Page shows after sign-in,
            // so the reward reached the box.
            Assert.Equal(2, (int)signIn["UPDATE_INFO"]["message_box_count"]);
        }

        [Fact]
        public void The_camera_saves_snapshots_until_the_album_is_full() => Isolated.Run(typeof(MyPageTests), nameof(Snapshot));

        private static void Snapshot()
        {
            GameRun run = ToMyPage();
            MyPage page = GameRun.Find<MyPage>();
            EngineHost.RunFrames(2);
            // The loop saves exactly as many snapshots as the album limit allows, checking the
            // count after each one.
            int limit = PlayerDataGetter.GetPlayerJacketLimit().jacket_save_limit_num;
            for (int saved = 1; saved <= limit; saved++)
            {
                GameRun.Tap(page.cameraButton);
                GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
                // Waits until the newest popup holds the save-complete text.
                run.Until(() => GameRun.Popup() != null && GameRun.Popup().textField.text == LanguageJP.SAVE_COMPLETE, "the save complete popup");
                Assert.Equal(saved, PlayerDataGetter.GetPlayerAlbumJacketSaveDictionary().Count);
                GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            }
            PlayerAlbumJacketSave last = PlayerDataGetter.GetPlayerAlbumJacketSaveDictionary().Values.Last();
            // The snapshot records the player's only character group, and save_index counts from
            // 1, so the last one equals the limit.
            Assert.Equal(PlayerDataGetter.GetPlayerCharacterGroupDictionary().Values.Single().m_character_group_id, last.m_character_group_id);
            Assert.Equal(limit, last.save_index);

            // One save past the limit opens PackageFull instead, and the server still has only
            // limit add requests.
            GameRun.Tap(page.cameraButton);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            Assert.NotNull(GameRun.Find<PackageFull>());
            Assert.Equal(limit, run.Count("POST /api/jacketsnap/add"));
        }

        [Fact]
        public void Status_shows_the_server_fans_and_a_name_change_keeps_the_rules() => Isolated.Run(typeof(MyPageTests), nameof(StatusAndName));

        private static void StatusAndName()
        {
            GameRun run = ToMyPage();
            GameRun.Tap(GameRun.Find<MyPage>().statusButton);
            run.Until(() => GameRun.Find<Status>() != null, "the status page");
            EngineHost.RunFrames(2);
            Status status = GameRun.Find<Status>();
            // The status page fetches fans from the server exactly once; a new player's month
            // count is "0".
            Assert.Equal("0", status.currentMothFansValue.text);
            Assert.Equal(1, run.Count("POST /api/status/fans"));

            GameRun.Tap(status.changNameBtn);
            EngineHost.RunFrames(1);
            ChangeNameDlg dialog = GameRun.Find<ChangeNameDlg>();
            // Each refused name shows its reason in a popup: "sixsix" for its length, and the
            // second name for a banned word.
            foreach (var (name, refusal) in new[] { ("sixsix", LanguageJP.NAMEENTRY_NAME_OVERLENGTH_CONTENT), ("aばか", LanguageJP.NG_WORD_ERROR_CONTENT) })
            {
                dialog.firstNameInp.text = name;
                GameRun.Tap(dialog.changeConfirmBtn);
                Assert.Equal(refusal, GameRun.Popup().textField.text);
                GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            }
            // Neither refused name reached the server.
            Assert.Equal(0, run.Count("POST /api/player/updatename"));
            dialog.firstNameInp.text = "hana";
            GameRun.Tap(dialog.changeConfirmBtn);
            // The accepted first name shows in the header next to the unchanged last name.
            run.Until(() => SceneConstant.sceneContainer.header.userName.text == "hana aoi", "the new name in the header");
            Assert.Equal("hana aoi", status.userName.text);
            string device = AppSystemInfo.GetPlayerDeviceId();
            // A fresh sign-in over HTTP shows that the server stored the new first name.
            Assert.Equal("hana", (string)Post(run.Server, "/api/player/signin", new JsonObject { ["device_id"] = device })["UPDATE_INFO"]["player"]["first_name"]);
        }

        [Fact]
        public void The_side_menu_reaches_its_pages_and_my_page_again_after_the_menu() => Isolated.Run(typeof(MyPageTests), nameof(SideMenuPages));

        private static void SideMenuPages()
        {
            GameRun run = ToMyPage();
            SideMenu menu = SceneConstant.sceneContainer.header.sideMenu;
            Transform pages = SceneConstant.sceneContainer.pageContainer;
            // Each pass opens the side menu with handcaffs, taps a button, and waits until the
            // page container's newest child has that page's name.
            foreach (var (button, page) in new[] { (menu.menuBtn, "Menu"), (menu.myPageBtn, "MyPage"), (menu.albumBtn, "Album"), (menu.shopBtn, "Shop") })
            {
                GameRun.Tap(menu.handcaffs);
                GameRun.Tap(button);
                run.Until(() => pages.childCount > 0 && pages.GetChild(pages.childCount - 1).name == page, "the " + page + " page");
            }
            // The Item button adds an object under the UI container, not a page in the page
            // container.
            GameRun.Tap(menu.itemBtn);
            Assert.NotNull(SceneConstant.UIContainer.transform.Find("Item"));
            // the scenario test is a debug player's only
            Assert.False(run.ToMenu().scenarioTestBtn.gameObject.activeSelf);
        }

        [Fact]
        public void Each_terms_page_loads_its_web_page() => Isolated.Run(typeof(MyPageTests), nameof(Terms));

        private static void Terms()
        {
            GameRun run = ToMyPage();
            // ToMenu opens the Menu page through the side menu, and its terms button is tapped.
            GameRun.Tap(run.ToMenu().termOfServiceBtn);
            run.Until(() => GameRun.Find<TermOfService>() != null, "the terms page");
            EngineHost.RunFrames(2);
            TermOfService terms = GameRun.Find<TermOfService>();
            foreach (var (button, html) in new[]
            {
                (terms.useRuleBtn, "user_policy.html"), (terms.specialBusinessBtn, "commercial_law.html"),
                (terms.economicLawBtn, "funds_law.html"), (terms.privacyPolicyBtn, "privacy_policy.html")
            })
            {
                GameRun.Tap(button);
                // Each of the four terms pages loads from the server's webview folder; only the
                // prefix is compared because of the random query.
                Assert.StartsWith(run.Server.BaseUrl + "/webview/" + html + "?random=", LoadedPage(run).Url);
                GameRun.Tap(GameRun.Find<WebViewDlg>().closeBtn);
                // Two frames let the dialog close before the next button is tapped.
                EngineHost.RunFrames(2);
            }
        }

        [Fact]
        public void A_tutorial_step_is_saved_locally_and_sent() => Isolated.Run(typeof(MyPageTests), nameof(Tutorial));

        private static void Tutorial()
        {
            // This test signs up a new player rather than using a registered one, so the scenario
            // tutorial is not yet done.
            GameRun run = GameRun.Start();
            run.SignUp();
            EngineHost.RunFrames(10);
            TutorialController tutorial = TutorialController.getInstance();
            Assert.False(tutorial.scenarioTutorialIsEnd);
            TutorialMain main = tutorial.ShowTutorialMain();
            main.ShowJacketCheckPointTutorial();
            // a double tap, before the answer takes the overlay away: the bit is cleared once
            GameRun.Tap(main.btnContainer.GetComponent<Button>());
            GameRun.Tap(main.btnContainer.GetComponent<Button>());
            Assert.True(tutorial.scenarioTutorialIsEnd);
            // 0x7f & ~0x02 is 0x7d (125): the seven low bits are all set except bit 1, which this
            // step clears.
            Assert.Equal(0x7f & ~0x02, tutorial.currentTutorialValue);
            // Exactly one update_tutorial POST goes out, despite the two taps.
            run.Until(() => run.Count("POST /api/player/update_tutorial") == 1 && GameRun.Find<TutorialMain>() == null, "the step sent");
        }

        [Fact]
        public void Ap_grows_a_point_a_server_minute_to_the_cap_after_the_server_time_refresh() => Isolated.Run(typeof(MyPageTests), nameof(ApRegeneration));

        private static void ApRegeneration()
        {
            GameRun run = ToMyPage();
            // as a live's reply leaves it: 40 AP, used now
            PlayerLoginInfo login = PlayerDataGetter.GetPlayer().player_login_info;
            login.ap = 40;
            // Setting last_use_ap_at to the current server time makes regeneration count from this
            // moment.
            login.last_use_ap_at = DateTimeUtil.GetServerTimeStamp();
            // the server's time as the client takes it: ahead of the device by the time moved
            Func<int> ahead = () => DateTimeUtil.GetServerTimeStamp() - DateTimeUtil.GetCurrentLocalTimeStamp();
            // The server clock moves 130 s ahead, but the client still uses its old offset, so
            // GetAp stays at 40 until the refresh.
            run.Server.MoveClock(130);
            Assert.Equal(40, login.GetAp());
            // Up to 4000 frames for the offset refresh; then 130 s at one point a minute gives 40
            // + 2 = 42.
            run.Until(() => ahead() >= 129, "the server time refresh", 4000);
            Assert.InRange(ahead(), 129, 131);
            Assert.Equal(42, login.GetAp());
            Assert.Equal("42", ReopenMyPage(run).GetComponentInChildren<LiveAPPosition>().apValue.text);

            run.Server.MoveClock(3600);
            // The offset reaches about 3730 s; 3730 / 60 gives 62 points, and 40 + 62 = 102 is
            // above the cap, so the page shows 100.
            run.Until(() => ahead() >= 3729, "the next refresh", 4000);
            Assert.Equal("100", ReopenMyPage(run).GetComponentInChildren<LiveAPPosition>().apValue.text);
        }

        [Fact]
        public void Free_tickets_reset_to_the_default_on_a_new_server_day_only() => Isolated.Run(typeof(MyPageTests), nameof(FreeTickets));

        private static void FreeTickets()
        {
            ToMyPage();
            SystemInfoData system = PlayerDataGetter.GetSystemInfo();
            Player player = PlayerDataGetter.GetPlayer();
            // Tickets at 0, granted at the current server time: the same day, so the check leaves
            // them at 0.
            player.player_login_info.free_ticket_num = 0;
            player.player_login_info.last_get_ticket_at = system.current_time;
            new FreeTicketNum().CheckFreeTicketNum(player, system);
            Assert.Equal(0, player.player_login_info.free_ticket_num);
            // A grant 24 hours earlier falls on an earlier day, so the check resets the tickets to
            // DEFAULT_TICKET_NUM.
            player.player_login_info.last_get_ticket_at = system.current_time - 24 * 3600;
            new FreeTicketNum().CheckFreeTicketNum(player, system);
            Assert.Equal(system.m_parameter.DEFAULT_TICKET_NUM, player.player_login_info.free_ticket_num);
            // the tickets' day begins at 4:00: at 3:59 the next morning it is still the day of the grant
            player.player_login_info.free_ticket_num = 0;
            // The grant is put at 4:00 local time, since the DateTimeOffset takes the machine's
            // offset for a DateTime of unspecified kind.
            player.player_login_info.last_get_ticket_at = (int)new DateTimeOffset(new DateTime(2026, 6, 1, 4, 0, 0)).ToUnixTimeSeconds();
            system.current_time = player.player_login_info.last_get_ticket_at + 24 * 3600 - 60;
            new FreeTicketNum().CheckFreeTicketNum(player, system);
            Assert.Equal(0, player.player_login_info.free_ticket_num);
            // One minute later it is 4:00, a new tickets' day, and the default count is restored.
            system.current_time += 60;
            new FreeTicketNum().CheckFreeTicketNum(player, system);
            Assert.Equal(system.m_parameter.DEFAULT_TICKET_NUM, player.player_login_info.free_ticket_num);
        }

        /// <summary>A player registered elsewhere signs in from the title to My Page.</summary>
        private static GameRun ToMyPage()
        {
            // Start makes its own server and a new data folder.
            GameRun run = GameRun.Start();
            // StartRegistered registers a player over HTTP, gives the client that device id, and
            // taps start.
            run.StartRegistered();
            run.Until(() => GameRun.Find<MyPage>() != null, "my page");
            EngineHost.RunFrames(5);
            return run;
        }

        /// <summary>Through the side menu to the Album and back to a new My Page.</summary>
        private static MyPage ReopenMyPage(GameRun run)
        {
            SideMenu menu = SceneConstant.sceneContainer.header.sideMenu;
            GameRun.Tap(menu.albumBtn);
            // Waiting for the old page to close first makes the Find after the second tap return
            // the new My Page.
            run.Until(() => GameRun.Find<MyPage>() == null, "my page closed");
            GameRun.Tap(menu.myPageBtn);
            run.Until(() => GameRun.Find<MyPage>() != null, "my page again");
            EngineHost.RunFrames(2);
            return GameRun.Find<MyPage>();
        }

        /// <summary>The open web view once its page has loaded from the server.</summary>
        private static WebViewObject LoadedPage(GameRun run)
        {
            // Html stays null until the page has loaded from the server, so both conditions are
            // waited on.
            run.Until(() => GameRun.Find<WebViewObject>() != null && GameRun.Find<WebViewObject>().Html != null, "the web page loaded");
            return GameRun.Find<WebViewObject>();
        }

        private static JsonNode Post(GameServerStandIn server, string route, JsonObject body, string deviceId = null)
        {
            // The JSON object is serialized and posted, with a Device-ID header only when deviceId
            // is given.
            return GameRun.Post(server, route, body.ToJsonString(), deviceId);
        }
    }
}
