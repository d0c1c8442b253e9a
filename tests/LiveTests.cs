/*
 * Drives the client through Live battles, AP recovery, the rankings, voting, the present box and
 * serial codes against a GameServerStandIn. Each xunit entry hands a private scenario method to
 * Isolated.Run. A scenario seeds state by posting straight to the server with a registered device
 * id. It then signs that player in through the title screen with ToMyPage and taps UI buttons,
 * waiting with run.Until and EngineHost.RunFrames. Server-side setup belongs in ToMyPage's setup
 * callback, which runs before the client signs in, so the client loads that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MyJacketImage;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Live;
using Game.Main.Menu;
using Game.Main.MyPage;
using Game.Main.Present;
using Game.Main.Ranking;
using Game.StartSplash;
using Game.Util;
using GameServer;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>Live battles, AP recovery, ranking and votes, presents, serial codes.</summary>
    public class LiveTests
    {
        /// <summary>A player registered elsewhere (after the setup on its device id) signs in to My Page.</summary>
        private static MyPage ToMyPage(GameRun run, Action<string> setup = null)
        {
            // Registers a new player for the client to play. Players a scenario registered before
            // calling this are other players on the same server.
            string device = GameRun.Register(run.Server).deviceId;
            // the day's login bonus is taken and its present dropped: the box holds only what a test puts there
            foreach (JsonNode present in Post(run.Server, device, "/api/player/signin", "{\"device_id\":\"" + device + "\"}")["UPDATE_INFO"]["message_box_list"].AsArray())
            {
                Post(run.Server, device, "/api/present/del", "{\"id\":\"" + present["id"] + "\"}");
            }
            // The setup runs after the bonus presents are gone and before the client signs in. Any
            // battles, presents or items it adds through the server are then what the client
            // loads.
            setup?.Invoke(device);
            // Points the client at this device id, so the title screen signs in as the player just
            // set up.
            AppSystemInfo.PlayerDeviceOveride(device);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => GameRun.Find<MyPage>() != null, "my page");
            // Ten frames after My Page appears let it settle before the caller taps its buttons.
            EngineHost.RunFrames(10);
            return GameRun.Find<MyPage>();
        }

        private static JsonNode Post(GameServerStandIn server, string device, string route, string body)
        {
            return GameRun.Post(server, route, body, device);
        }

        private static int GuestId(GameServerStandIn server, string device, int index = 0)
        {
            // Takes the player id at that index in the guest list the server returns for this
            // device; index 0 is the first guest.
            return (int)Post(server, device, "/api/live/guest_list", "{}")["UPDATE_INFO"]["guest_player_list"][index]["player_id"];
        }

        private static JsonNode Battle(GameServerStandIn server, string device, int guestId)
        {
            // One battle sent straight to the server, past the UI. In these scenarios one win
            // costs 20 AP and adds 20 fans, as LiveBattle checks through the UI.
            return Post(server, device, "/api/live/pk", "{\"guest_player_id\":" + guestId + "}");
        }

        /// <summary>Gives the player a present of that reward through a serial code; its message box id.</summary>
        private static int Present(GameServerStandIn server, string device, int mRewardId)
        {
            // CODE plus eight hex digits of a new Guid, so codes from repeated calls do not
            // collide.
            string code = "CODE" + Guid.NewGuid().ToString("N").Substring(0, 8);
            server.AddSerialCode(code, mRewardId);
            JsonArray box = (JsonArray)Post(server, device, "/api/serial_code/receive", "{\"serial_code\":\"" + code + "\"}")["UPDATE_INFO"]["message_box_list"];
            // Takes the last entry of the returned box as the new present, relying on the server
            // to append it at the end.
            return (int)box[box.Count - 1]["id"];
        }

        /// <summary>
        /// Polls until an object of type T exists, then runs two frames and looks it up again
        /// before returning it.
        /// </summary>
        private static T Wait<T>(GameRun run, string what) where T : Object
        {
            run.Until(() => GameRun.Find<T>() != null, what);
            EngineHost.RunFrames(2);
            return GameRun.Find<T>();
        }

        [Fact]
        public void Live_page_lists_the_guests_and_a_battle_shows_its_result() => Isolated.Run(typeof(LiveTests), nameof(LiveBattle));

        /// <summary>
        /// The two players registered before ToMyPage become the two guests of the third, signed-in
        /// player.
        /// </summary>
        private static void LiveBattle()
        {
            GameRun run = GameRun.Start();
            GameRun.Register(run.Server);
            GameRun.Register(run.Server);
            GameRun.Tap(ToMyPage(run).liveButton);
            run.Until(() => Object.FindObjectsOfType<CustomerJacketImage>().Length == 2, "two guests");
            EngineHost.RunFrames(2);
            // Neither guest was renamed, so both show the same default name.
            Assert.All(Object.FindObjectsOfType<CustomerJacketImage>(), guest => Assert.Equal("sora aoi", guest.nameText.text));
            // AP before the battle, the base for the cost and recovery checks below.
            int ap = PlayerDataGetter.GetPlayer().player_login_info.GetAp();

            GameRun.Tap(Object.FindObjectsOfType<CustomerJacketImage>()[0].button);
            GameRun.Tap(Wait<LiveVSConfirm>(run, "the battle confirm").startVSBtn);
            LiveResult result = Wait<LiveResult>(run, "the live result");
            Assert.True(result.apiInfo.is_win);
            // One win gives each of the two characters 10 fans, 20 in all, and 100 money to a
            // player who started with none.
            Assert.Equal("+10", result.characterAFansAdd.text);
            Assert.Equal("+10", result.characterBFansAdd.text);
            Assert.Equal("20", result.totalFans.text);
            Assert.Equal("+100", result.moneyAdd.text);
            Assert.Equal("100", result.totalMoney.text);
            Assert.Equal("やったね！", result.description.text);
            // The battle cost 20 AP.
            Assert.Equal(ap - 20, PlayerDataGetter.GetPlayer().player_login_info.GetAp());

            // back on the Live page, its gauge gains a point after a recovery minute
            result.Back();
            run.Until(() => GameRun.Find<LiveResult>() == null, "the Live page again");
            Live live = GameRun.Find<Live>();
            // 61 * 60 = 3660 frames. The gauge is expected exactly one point up, ap - 20 + 1, and
            // still short of full, so the max icon stays hidden.
            EngineHost.RunFrames(61 * 60);
            Assert.Equal((ap - 19).ToString(), live.ApNum.text);
            Assert.False(live.MaxIcon.gameObject.activeSelf);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Too_little_AP_offers_the_AP_item_or_the_lack_dialog(bool withItem) => Isolated.Run(typeof(LiveTests), nameof(ApShortage), withItem);

        /// <summary>
        /// Tapping a guest with an empty gauge must not open the battle confirm. With an AP item
        /// held, the add dialog offers it; without one, only the lack dialog appears.
        /// </summary>
        private static void ApShortage(bool withItem)
        {
            GameRun run = GameRun.Start();
            GameRun.Register(run.Server);
            MyPage page = ToMyPage(run, device =>
            {
                int guest = GuestId(run.Server, device);
                // Five battles at 20 AP each spend 100, leaving the 0 checked after sign-in.
                for (int i = 0; i < 5; i++)
                {
                    Battle(run.Server, device, guest);
                }
                if (withItem)
                {
                    // Reward 2 arrives as a present and is taken from the mail at once, so the
                    // player holds the item when signing in.
                    Post(run.Server, device, "/api/mail/receive", "{\"player_mail_ids\":[" + Present(run.Server, device, 2) + "]}");
                }
            });
            Assert.Equal(0, PlayerDataGetter.GetPlayer().player_login_info.GetAp());
            GameRun.Tap(page.liveButton);
            run.Until(() => GameRun.Find<CustomerJacketImage>() != null, "the guest");
            EngineHost.RunFrames(2);
            GameRun.Tap(GameRun.Find<CustomerJacketImage>().button);
            EngineHost.RunFrames(2);
            Assert.Null(GameRun.Find<LiveVSConfirm>());
            if (!withItem)
            {
                Assert.NotNull(GameRun.Find<LPLackDlg>());
                Assert.Null(GameRun.Find<AddLPDlg>());
                return;
            }
            GameRun.Tap(GameRun.Find<AddLPDlg>().useLPBtn);
            run.Until(() => GameRun.Popup() != null, "the item used");
            Assert.Equal(LanguageJP.ITEM_USE_USERSUCCEED_COMMON_TITLE, GameRun.Popup().title.text);
            // Using the item takes AP from 0 to 50, and no item of type 8 is left afterwards.
            Assert.Equal(50, PlayerDataGetter.GetPlayer().player_login_info.GetAp());
            Assert.Equal("50", GameRun.Find<Live>().ApNum.text);
            Assert.Null(BELLocalPlayerData.GetPlayerItemByType(8));
        }

        [Fact]
        public void Fan_ranking_shows_the_player_and_pages_on() => Isolated.Run(typeof(LiveTests), nameof(FanRanking));

        /// <summary>
        /// Eleven other players plus the signed-in one make 12 ranked players. With ten per page,
        /// page 1 holds ranks 1 to 10 and page 2 ranks 11 and 12.
        /// </summary>
        private static void FanRanking()
        {
            GameRun run = GameRun.Start();
            for (int i = 0; i < 11; i++)
            {
                GameRun.Register(run.Server);
            }
            // One win before sign-in gives the player 20 fans, more than any other player, hence
            // rank 1.
            MyPage page = ToMyPage(run, device => Battle(run.Server, device, GuestId(run.Server, device)));
            GameRun.Tap(page.rankingButton);
            Ranking ranking = Wait<Ranking>(run, "the ranking");
            run.Until(() => ranking.canClick, "the first page");
            RankingList own = PlayerDataGetter.GetTotalRankingDictionary().Values.Single(r => r.player_id == PlayerDataGetter.GetPlayer().id);
            Assert.Equal(1, own.rank);
            Assert.Equal(20, own.total_fan_num);
            Assert.Equal(1, PlayerDataGetter.GetCurrentGroupRankingInfo().total_rank);
            Assert.Equal(10, PlayerDataGetter.GetTotalRankingDictionary().Count);
            Assert.False(ranking.prevBtn.gameObject.activeSelf);

            GameRun.Tap(ranking.nextBtn);
            // Each page replaces the cached ranking dictionary, so a count of 2 shows page 2 has
            // loaded.
            run.Until(() => PlayerDataGetter.GetTotalRankingDictionary().Count == 2, "the second page");
            EngineHost.RunFrames(2);
            Assert.Equal(new[] { 11, 12 }, PlayerDataGetter.GetTotalRankingDictionary().Values.Select(r => r.rank).OrderBy(r => r));
            Assert.True(ranking.prevBtn.gameObject.activeSelf);
            Assert.False(ranking.nextBtn.gameObject.activeSelf);
        }

        [Fact]
        public void The_month_tab_orders_players_by_this_months_fans() => Isolated.Run(typeof(LiveTests), nameof(MonthTab));

        private static void MonthTab()
        {
            // a rival with 100 fans from before this month, then ten players more; the player wins a battle against the rival: 20 fans this month
            GameRun run = GameRun.Start();
            // The first player registered is the rival, renamed so its rows can be told from the
            // default name the others keep.
            Post(run.Server, GameRun.Register(run.Server).deviceId, "/api/player/updatename", "{\"first_name\":\"rin\",\"last_name\":\"aoi\"}");
            run.Server.AddFans(50);
            for (int i = 0; i < 10; i++)
            {
                GameRun.Register(run.Server);
            }
            GameRun.Tap(ToMyPage(run, device => Battle(run.Server, device, GuestId(run.Server, device))).rankingButton);
            Ranking ranking = Wait<Ranking>(run, "the ranking");
            run.Until(() => ranking.canClick, "the first page");
            // Moving the total list to page 2 first lets the loop show that switching tab starts
            // again at page 1.
            GameRun.Tap(ranking.nextBtn);
            run.Until(() => PlayerDataGetter.GetTotalRankingDictionary().Count == 2, "the total list's second page");
            // as a tab button's SendMessageUpwards calls it: each tab opens on page 1 of its own list
            foreach (var (tab, type, names) in new[] { ("RankingCurrentMonth", RankingDataType.monthlyRankingData, "sora aoi,rin aoi"), ("RankingTotal", RankingDataType.totalRankingData, "rin aoi,sora aoi") })
            {
                // The request count before switching, so the wait below ends only on a new rank
                // list request.
                int asked = run.Count("POST /api/rank/list");
                ranking.SwitchTabHandler(tab);
                run.Until(() => run.Count("POST /api/rank/list") > asked, "page 1 of " + tab + " asked");
                EngineHost.RunFrames(5);
                // Ranks yields the whole sequence, so the tab must hold exactly seven thumbs,
                // ranked 1 to 7.
                Assert.Equal(Enumerable.Range(1, 7), Ranks(ranking));
                Assert.Equal(type, ranking.currentRankingDataType);
                // The chosen tab's list is the first child of the tab container.
                Assert.Equal(tab, ranking.tabContainer.GetChild(0).name);
                // This month the player's 20 fans put it ahead of the rival; in the total list,
                // the rival's earlier fans put the rival first.
                Assert.StartsWith(names, string.Join(",", ranking.tabContainer.GetComponentsInChildren<RankingThumb>().Select(t => t.palyerName.text)));
                Assert.Equal((false, true), (ranking.prevBtn.gameObject.activeSelf, ranking.nextBtn.gameObject.activeSelf));
                if (type == RankingDataType.monthlyRankingData)
                {
                    GameRun.Tap(ranking.nextBtn);
                    // The month list also has 12 players, so page 2 holds ranks 11 and 12 and has
                    // no next page.
                    run.Until(() => Ranks(ranking).SequenceEqual(new[] { 11, 12 }), "the month list's second page");
                    Assert.Equal((true, false), (ranking.prevBtn.gameObject.activeSelf, ranking.nextBtn.gameObject.activeSelf));
                    GameRun.Tap(ranking.prevBtn);
                    run.Until(() => Ranks(ranking).First() == 1, "the month list's first page again");
                }
            }
        }

        /// <summary>The ranks that the open tab shows, in order.</summary>
        private static IEnumerable<int> Ranks(Ranking ranking)
        {
            // Parses the rank number each thumb shows, in the container's child order.
            return ranking.tabContainer.GetComponentsInChildren<RankingThumb>().Select(t => int.Parse(t.rankingNumValue.text));
        }

        [Fact]
        public void Vote_ranking_takes_one_entry_and_counts_a_vote() => Isolated.Run(typeof(LiveTests), nameof(VoteAndEntry));

        /// <summary>
        /// Another player enters ranking 1100 through the server, so the vote page has an entry to
        /// vote for. The signed-in player then enters through the UI and votes.
        /// </summary>
        private static void VoteAndEntry()
        {
            GameRun run = GameRun.Start();
            // within m_ranking 1100's entry and vote dates
            EventTests.ClockTo(run.Server, "2027-06-15 12:00:00");
            string guest = GameRun.Register(run.Server).deviceId;
            Post(run.Server, guest, "/api/ranking/entry", "{\"m_ranking_id\":1100}");
            GameRun.Tap(ToMyPage(run).rankingButton);
            Ranking ranking = Wait<Ranking>(run, "the ranking");
            run.Until(() => ranking.canClick, "the first page");
            GameRun.Tap(ranking.voteRankingBtn);
            RankingVoteTop top = Wait<RankingVoteTop>(run, "the vote top");
            // Waits until the vote top shows its period text and enables entry before tapping it.
            run.Until(() => top.voteTimeValue.text.Length > 0 && top.voteEntryBtn.enabled, "the entry open");

            GameRun.Tap(top.voteEntryBtn);
            GameRun.Tap(Wait<RankingVoteEntryDlg>(run, "the entry dialog").entryConfirmBtn);
            Wait<VoteJionFinishDlg>(run, "the entry done");
            Assert.Equal(1, PlayerDataGetter.GetVoteRankingInfo().is_entry);
            Assert.False(top.voteEntryBtn.enabled);
            // a second entry (the dialog as the vote top opens it) is refused and the dialog closes
            RankingVoteEntryDlg again = GameObjectFactory.Create("Game/Main/Ranking/Prefab/RankingVoteEntryDlg", SceneConstant.UIContainer.transform).GetComponent<RankingVoteEntryDlg>();
            EngineHost.RunFrames(2);
            GameRun.Tap(again.entryConfirmBtn);
            // A destroyed Unity object compares equal to null, so this waits for the dialog to
            // close itself.
            run.Until(() => again == null, "the second entry answered");
            // Still the one finish dialog from the first entry: the refused entry adds none.
            Assert.Single(Object.FindObjectsOfType<VoteJionFinishDlg>());

            GameRun.Tap(top.voteBtn);
            Wait<RankingVote>(run, "the vote page");
            RankingVoteThumb thumb = GameRun.Find<RankingVoteThumb>();
            // A vote starts from the entry's jacket, through the button on its jacket container.
            GameRun.Tap(thumb.jacketContainer.GetComponent<UnityEngine.UI.Button>());
            GameRun.Tap(Wait<VoteConfirmDlg>(run, "the vote confirm").voteConfirmBtn);
            Wait<VoteSuccessDlg>(run, "the vote counted");
            Assert.Equal(10, PlayerDataGetter.GetPlayer().money);
            // The other player's own vote info, asked from the server, now counts the one vote.
            Assert.Equal(1, (int)Post(run.Server, guest, "/api/rank/vote_list", "{}")["UPDATE_INFO"]["oneself_vote_ranking_info"]["vote_num"]);
        }

        [Fact]
        public void Present_box_receives_up_to_the_storage_limit_and_deletes() => Isolated.Run(typeof(LiveTests), nameof(PresentBox));

        /// <summary>
        /// Five presents are sent before sign-in. The medal's box id is kept so it can be deleted
        /// behind the client's back.
        /// </summary>
        private static void PresentBox()
        {
            GameRun run = GameRun.Start();
            int medal = 0;
            string player = null;
            MyPage page = ToMyPage(run, device =>
            {
                // Kept for the server-side delete later.
                player = device;
                foreach (int reward in new[] { 1, 2, 1100, 5 })
                {
                    Present(run.Server, device, reward);
                }
                medal = Present(run.Server, device, 3);
            });
            GameRun.Tap(page.presentButton);
            PresentBoxTemp box = Wait<PresentBoxTemp>(run, "the present box");
            // Finds a shown row by its title, skipping rows whose object is inactive in the
            // hierarchy.
            Func<string, PresentItemScript> row = title => Object.FindObjectsOfType<PresentItemScript>().First(r => r.title.text == title && r.gameObject.activeInHierarchy);

            GameRun.Tap(row("ストーリーチケット").getPresentBtn);
            Wait<GetPresentSuccessDlg>(run, "one present received");
            // the ticket comes on top of the five trial tickets of a new player
            Assert.Equal(6, BELLocalPlayerData.GetPlayerItemByType(7).num);
            Assert.EndsWith("(6)", SceneConstant.sceneContainer.header.ticket.text);
            // Five presents less the one received.
            Assert.Equal(4, PlayerDataGetter.GetMessageBoxCount());

            // the medal is deleted from another device: the box's delete is refused with the box's list, and the box stays usable
            int deletes = run.Count("POST /api/present/del") + 2;
            Post(run.Server, player, "/api/present/del", "{\"id\":\"" + medal + "\"}");
            GameRun.Tap(row("ガチャメダル").deletePresentBtn);
            GameRun.Tap(Wait<DelPresentConfirm>(run, "the delete confirm").confirmBtn);
            // Waits both for the box to take taps again and for the two deletes.
            run.Until(() => box.getBtnCanClick && run.Count("POST /api/present/del") == deletes, "the refused delete answered");
            // The refusal carries the server's list, so the client's cache drops the medal as
            // well: 4 less the medal leaves 3.
            Assert.Equal(3, PlayerDataGetter.GetMessageBoxCount());

            // the 100 stars do not fit beside the new player's seven materials
            GameRun.Tap(box.GetAllPresentBtn);
            Wait<GetPartPresentDlg>(run, "part of the presents received");
            Assert.Equal(8, BELLocalPlayerData.GetPackageSpace());
            Assert.NotNull(BELLocalPlayerData.GetPlayerItemByType(8));
            Assert.Equal(new[] { 1100 }, PlayerDataGetter.GetMessageBoxDictionary().Values.Select(m => m.m_reward_id));

            GameRun.Tap(box.GetAllPresentBtn);
            Wait<PackageFull>(run, "the storage full");
            // A second receive-all meets the full storage and leaves the one present in place.
            Assert.Equal(1, PlayerDataGetter.GetMessageBoxCount());

            GameRun.Tap(row("星空セット").deletePresentBtn);
            GameRun.Tap(Wait<DelPresentConfirm>(run, "the delete confirm").confirmBtn);
            run.Until(() => PlayerDataGetter.GetMessageBoxCount() == 0, "the present deleted");
            Assert.Empty(PlayerDataGetter.GetMessageBoxDictionary());
        }

        [Fact]
        public void Serial_code_is_taken_once_and_a_wrong_one_refused() => Isolated.Run(typeof(LiveTests), nameof(SerialCode));

        /// <summary>
        /// The same dialog is opened three times. The registered code is accepted and its present
        /// is checked in the box. A code one letter off is refused as wrong. The first code again
        /// is refused as already received.
        /// </summary>
        private static void SerialCode()
        {
            GameRun run = GameRun.Start();
            run.Server.AddSerialCode("SPRING2026GIFT", 1);
            ToMyPage(run);
            Menu menu = run.ToMenu();
            foreach (var (code, answer) in new[]
            {
                ("SPRING2026GIFT", null),
                ("SPRING2026GIFX", LanguageJP.MENU_BEFORELOGIN_CHECKNUM_FAIL_MAINTEXT_FAIL),
                ("SPRING2026GIFT", LanguageJP.MENU_BEFORELOGIN_CHECKNUM_FAIL_MAINTEXT_RECEIVED)
            })
            {
                GameRun.Tap(menu.serialCodeBtn);
                BeforeLoginCheckDlg dialog = Wait<BeforeLoginCheckDlg>(run, "the serial code dialog");
                dialog.numValue.text = code;
                EngineHost.RunFrames(1);
                Assert.True(dialog.checkNumBtn.enabled);
                GameRun.Tap(dialog.checkNumBtn);
                // The dialog destroys itself once the server answers, which the null comparison of
                // a destroyed Unity object shows.
                run.Until(() => dialog == null, "the code answered");
                EngineHost.RunFrames(1);
                if (answer == null)
                {
                    Assert.Equal(1, PlayerDataGetter.GetMessageBoxCount());
                    GameRun.Tap(GameRun.Find<BeforeLoginSuccessDlg>().gotoPresentBtn);
                    Wait<PresentBoxTemp>(run, "the present box");
                    Assert.Equal("ストーリーチケット", GameRun.Find<PresentItemScript>().title.text);
                    GameRun.Tap(GameRun.Find<PresentBoxTemp>().BackBtn);
                    // Opening the present box left the menu, so the menu is found again for the
                    // next turn.
                    menu = Wait<Menu>(run, "back to the menu");
                }
                else
                {
                    Assert.Equal(answer, GameRun.Popup().textField.text);
                    // Closing the popup ends the turn before the next one opens the dialog again.
                    GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
                }
            }
            // Only the first code gave a present.
            Assert.Single(PlayerDataGetter.GetMessageBoxDictionary());
        }
    }
}
