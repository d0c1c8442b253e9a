/*
 * Covers the gacha, the shop's tabs, coin purchases through the billing plugin and their server
 * checks, purchase history, and a purchase left unverified across a restart. Every scenario starts
 * from ToMyPage, which registers a player on the server, gives it el and signs in to My Page. Coin
 * buys go through BuyCoins and the age menu. GoogleIAB.TestPaysNext arms the next store purchase
 * to be paid; without it the purchase fails. Lines in EngineHost.Log show what the store and
 * tracking did.
 */
using System.Linq;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.Module;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Gacha;
using Game.Main.Jacket;
using Game.Main.MyPage;
using Game.Main.Shop;
using Game.StartSplash;
using Game.Util;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Gacha, the shop, coins through billing, purchase history, unfinished purchases.</summary>
    public class ShopTests
    {
        [Fact]
        public void Gacha_draw_spends_a_medal_for_a_material_and_a_draw_without_one_offers_the_item_shop() => Isolated.Run(typeof(ShopTests), nameof(Gacha));

        private static void Gacha()
        {
            // Starts with 100 el, the price of one medal.
            GameRun run = ToMyPage(100);
            GameRun.Tap(GameRun.Find<MyPage>().gachaButton);
            run.Until(() => GameRun.Find<GachaThumb>() != null, "the gacha list");
            EngineHost.RunFrames(2);
            Assert.Equal(new[] { "ジャケットガチャ", "はじめてガチャ" }.ToHashSet(), Object.FindObjectsOfType<GachaThumb>().Select(t => t.name.text).ToHashSet());
            // The thumb opens its detail on a pointer click, called here directly with no event
            // data.
            Object.FindObjectsOfType<GachaThumb>().First(t => t.name.text == "ジャケットガチャ").OnPointerClick(null);
            EngineHost.RunFrames(2);
            GachaDetail detail = GameRun.Find<GachaDetail>();

            // no medal: the dialog offers the item shop, where a medal costs 100 el
            GameRun.Tap(detail.gachaBtn);
            GachaConfirmDlg lack = GameRun.Find<GachaConfirmDlg>();
            // With no medal, the confirm dialog shows the shop button instead of drawing.
            Assert.True(lack.goToShopBtn.gameObject.activeSelf);
            GameRun.Tap(lack.goToShopBtn);
            run.Until(() => GameRun.Find<ItemBuyThumb>() != null, "the item shop");
            EngineHost.RunFrames(1);
            GameRun.Tap(Object.FindObjectsOfType<ItemBuyThumb>().First(t => t.decripteTxt.text == "ガチャメダル").buyBtn);
            EngineHost.RunFrames(1);
            GameRun.Tap(GameRun.Find<ShopOtherBuyConfirm>().buyConfirmBtn);
            run.Until(() => GameRun.Find<ShopJacketGachaBuySuccessDlg>() != null, "the medal bought");
            // 100 el less the 100 el medal.
            Assert.Equal(0, PlayerDataGetter.GetPlayer().money);
            // The detail already shows the one medal bought, without being reopened.
            Assert.Equal("1", detail.gachaMoney.text);

            GameRun.Tap(detail.gachaBtn);
            // Several confirm dialogs can exist at once; the last one found is the one just
            // opened.
            GameRun.Tap(Object.FindObjectsOfType<GachaConfirmDlg>().Last().gachaBtn);
            run.Until(() => GameRun.Find<GachaAnim>() != null, "the episode, then the reveal");
            Assert.Contains("AdvEngine: start scenario \"ut_gacha01_001\"", EngineHost.Log);
            EngineHost.RunFrames(100);
            GameRun.Tap(GameRun.Find<GachaAnim>().button);
            GachaGet get = GameRun.Find<GachaGet>();
            Assert.Equal("星空", get.itemTitle.text);
            // No new mark, because the player already owned the drawn material.
            Assert.False(get.newGetImage.gameObject.activeSelf);
            // the new player's own and the one drawn
            Assert.Equal(2, BELLocalPlayerData.GetPlayerItemNum(402));
            Assert.Null(BELLocalPlayerData.GetPlayerItemByType(9));

            // draw again with no medal left: the lack dialog, and nothing is sent
            EngineHost.RunFrames(70);
            GameRun.Tap(get.continueGachaBtn);
            Assert.True(Object.FindObjectsOfType<GachaConfirmDlg>().Last().goToShopBtn.gameObject.activeSelf);
            // Only the first draw reached the server.
            Assert.Equal(1, run.Count("POST /api/gacha/pay"));
        }

        [Fact]
        public void Shop_tabs_open_and_an_item_and_a_material_are_bought_with_el_but_not_with_too_little() => Isolated.Run(typeof(ShopTests), nameof(Shop));

        private static void Shop()
        {
            // 800 el covers the 500 el item and then the 300 el material, but not the item twice.
            GameRun run = ToMyPage(800);
            ShopTop top = OpenShop(run);
            GameRun.Tap(top.ticketBuyBtn);
            run.Until(() => Object.FindObjectsOfType<TicketBuyThumb>().Length == 2, "the ticket tab");
            GameRun.Tap(top.coinBuyBtn);
            run.Until(() => Object.FindObjectsOfType<CoinBuyThumb>().Length == 3, "the coin tab");
            GameRun.Tap(top.itemBuyBtn);
            // Two, three and four thumbs show that each tab has loaded.
            run.Until(() => Object.FindObjectsOfType<ItemBuyThumb>().Length == 4, "the item tab");
            EngineHost.RunFrames(1);

            // two confirm dialogs of a 500 el item opened at 800 el: the first buys, the second is refused
            ItemBuyThumb slot = Object.FindObjectsOfType<ItemBuyThumb>().First(t => t.decripteTxt.text == "アルバム枠");
            GameRun.Tap(slot.buyBtn);
            // Tapped twice before a frame runs, so two confirm dialogs are open at once, both
            // opened at 800 el.
            GameRun.Tap(slot.buyBtn);
            EngineHost.RunFrames(1);
            ShopOtherBuyConfirm[] confirms = Object.FindObjectsOfType<ShopOtherBuyConfirm>();
            Assert.All(confirms, c => Assert.True(c.buyConfirmBtn.enabled));
            GameRun.Tap(confirms[0].buyConfirmBtn);
            run.Until(() => GameRun.Find<ShopBuySuccessDlg>() != null, "the item bought");
            // 800 - 500 = 300.
            Assert.Equal("300", SceneConstant.sceneContainer.header.money.text);
            Assert.Equal(1, BELLocalPlayerData.GetPlayerItemByType(10).num);
            // The second confirm was opened while 800 el was enough, but it now meets 300 el,
            // below the 500 el price.
            GameRun.Tap(confirms[1].buyConfirmBtn);
            run.Until(() => GameRun.Popup() != null, "the refusal");
            Assert.Equal(LanguageJP.SHOP_ITEMBUY_ERROR_MAINTEXT, GameRun.Popup().textField.text);
            Assert.Equal(300, PlayerDataGetter.GetPlayer().money);
            Assert.Equal(1, BELLocalPlayerData.GetPlayerItemByType(10).num);

            // a material from the jacket shop's background tab, for 300 el
            GameRun.Tap(top.jacketBuyBtn);
            EngineHost.RunFrames(2);
            // Called as the tab button would call it, switching to the background list.
            GameRun.Find<ShopJacketDlg>().SwitchTabHandler("Background");
            run.Until(() => GameRun.Find<ShopPersonThumb>() != null, "the background tab");
            EngineHost.RunFrames(1);
            GameRun.Tap(GameRun.Find<ShopPersonThumb>().buyBtn);
            EngineHost.RunFrames(1);
            GameRun.Tap(GameRun.Find<ShopPersonBuyConfirm>().buyConfirmBtn);
            run.Until(() => GameRun.Find<ShopJacketGachaBuySuccessDlg>() != null, "the material bought");
            // One material from the start plus the one bought; 300 - 300 leaves 0 el.
            Assert.Equal(2, BELLocalPlayerData.GetPlayerItemNum(402));
            Assert.Equal("0", SceneConstant.sceneContainer.header.money.text);

            // on to the editor, on the tab of the material bought: the scene tab's backgrounds
            EngineHost.RunFrames(1);
            GameRun.Tap(GameRun.Find<ShopJacketGachaBuySuccessDlg>().goToJacketBtn);
            EngineHost.RunFrames(5);
            JacketEdit edit = GameRun.Find<JacketEdit>();
            Assert.NotNull(edit.tabContainer.GetComponentInChildren<ScenePage>());
            Assert.Equal(ItemType.background, edit.itemType);
            // The shop dialog closed on the way to the editor.
            Assert.Null(GameRun.Find<ShopJacketDlg>());
        }

        [Fact]
        public void Coin_purchase_asks_the_age_then_the_limit_and_ends_unpaid_with_nothing_added() => Isolated.Run(typeof(ShopTests), nameof(Unpaid));

        private static void Unpaid()
        {
            // No paid purchase is armed, so the store fails this one.
            GameRun run = ToMyPage();
            BuyCoins(run, "コイン120");
            AgeConfirmMenu age = GameRun.Find<AgeConfirmMenu>();
            Assert.NotNull(age);
            GameRun.Tap(age.youngBtn);
            run.Until(() => GameRun.Popup() != null, "the notice to minors");
            Assert.Equal(LanguageJP.SHOP_AGE_CHECK_CONTENT, GameRun.Popup().textField.text);
            // The youngest band is stored as 1.
            Assert.Equal(1, PlayerDataGetter.GetPlayer().age_range);
            // The limit is asked only after the notice is accepted.
            Assert.Equal(0, run.Count("POST /api/charge/limit"));
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            run.Until(() => EngineHost.Log.Any(l => l.Contains("purchaseFailedEvent")), "the store's answer");
            Assert.Equal(1, run.Count("POST /api/charge/limit"));
            Assert.Single(EngineHost.Log, l => l == "GoogleIAB: purchaseProduct coin_120");
            EngineHost.RunFrames(10);
            // A failed store purchase is never verified, and no coin of either kind arrives.
            Assert.Equal(0, run.Count("POST /common/api/charge/verify"));
            Assert.Equal(0, PlayerDataGetter.GetPlayer().coin + PlayerDataGetter.GetPlayer().free_coin);
        }

        [Fact]
        public void Charge_limit_of_band_2_counts_the_months_purchases() => Isolated.Run(typeof(ShopTests), nameof(Limit));

        private static void Limit()
        {
            GameRun run = ToMyPage();
            GoogleIAB.TestPaysNext("coin_9800", 9800);
            BuyCoins(run, "コイン9800");
            GameRun.Tap(GameRun.Find<AgeConfirmMenu>().middleBtn);
            run.Until(() => GameRun.Popup() != null, "the notice to minors");
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            run.Until(() => PlayerDataGetter.GetPlayer().coin == 9800, "9800 coin verified");
            // The second purchase skips the age menu; the band chosen the first time is kept.
            GoogleIAB.TestPaysNext("coin_9800", 9800);
            GameRun.Tap(Object.FindObjectsOfType<CoinBuyThumb>().First(t => t.costTitle.text == "コイン9800").buyBtn);
            // 9800 + 9800 = 19600 coin.
            run.Until(() => PlayerDataGetter.GetPlayer().coin == 19600, "19600 coin verified");

            // 19600 + 600 yen is over the 20000 yen of band 2 this month
            GameRun.Tap(Object.FindObjectsOfType<CoinBuyThumb>().First(t => t.costTitle.text == "コイン600").buyBtn);
            run.Until(() => GameRun.Popup() != null, "the limit's answer");
            Assert.Equal(LanguageJP.SHOP_COIN_OVER_TITLE, GameRun.Popup().title.text);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            // Over the limit, the store is never asked to buy.
            Assert.DoesNotContain("GoogleIAB: purchaseProduct coin_600", EngineHost.Log);
        }

        [Fact]
        public void Paid_purchase_is_verified_consumed_and_listed_once_and_its_coin_buys_a_ticket() => Isolated.Run(typeof(ShopTests), nameof(Paid));

        private static void Paid()
        {
            GameRun run = ToMyPage();
            GoogleIAB.TestPaysNext("coin_600", 600);
            // KPI requests before the purchase, the base for the one pay record expected.
            int kpis = run.Count("POST /common/api/kpi");
            BuyCoins(run, "コイン600");
            // The oldest band skips both the notice and the charge limit check.
            GameRun.Tap(GameRun.Find<AgeConfirmMenu>().olderBtn);
            run.Until(() => EngineHost.Log.Any(l => l.StartsWith("consumePurchaseSucceededEvent")), "the purchase consumed");
            Assert.Equal(0, run.Count("POST /api/charge/limit"));
            Assert.Equal(1, run.Count("POST /common/api/charge/verify"));
            // After one verify, paid and free coin together come to 630.
            Assert.Equal(630, PlayerDataGetter.GetPlayer().coin + PlayerDataGetter.GetPlayer().free_coin);
            Assert.Equal("630", SceneConstant.sceneContainer.header.coin.text);
            // the verified purchase is tracked (FOX) and sent to KPI as a pay record
            run.Until(() => EngineHost.Log.Any(l => l.Contains("sendLtv 6187")), "the purchase tracked");
            run.Until(() => run.Count("POST /common/api/kpi") == kpis + 1, "the KPI pay record");

            // The history logic is attached as a component. Its callback is set before launch so
            // the answer is not missed.
            BELPurchaseHistoryLogic history = SceneConstant.coroutine.AddComponent<BELPurchaseHistoryLogic>();
            BELResponse reply = null;
            history.functionDel = (ok, obj) => reply = (BELResponse)obj;
            history.launch = true;
            run.Until(() => reply != null, "the purchase history");
            Assert.Equal(600, reply.API_INFO.player_purchase_info.Single().py_money);
            Assert.Equal(630, reply.API_INFO.player_purchase_info.Single().coin);

            // a ticket for 100 coin
            GameRun.Tap(GameRun.Find<CoinBuy>().closeBtn);
            GameRun.Tap(OpenShop(run).ticketBuyBtn);
            run.Until(() => GameRun.Find<TicketBuyThumb>() != null, "the ticket tab");
            EngineHost.RunFrames(1);
            GameRun.Tap(Object.FindObjectsOfType<TicketBuyThumb>().First(t => t.decripteTxt.text == "ストーリーチケット").buyBtn);
            EngineHost.RunFrames(1);
            GameRun.Tap(GameRun.Find<ShopOtherBuyConfirm>().buyConfirmBtn);
            run.Until(() => GameRun.Popup() != null, "the ticket bought");
            Assert.Equal("530", SceneConstant.sceneContainer.header.coin.text);
            // 630 - 100 = 530 coin, and one ticket added to a new player's five.
            Assert.Equal(6, PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
        }

        [Fact]
        public void Unconsumed_purchase_is_replayed_at_my_page_after_a_restart_and_its_coin_given_once()
        {
            // Both runs share one server and one data dir, so the second sees the first's player,
            // requests and stored purchase.
            using (GameServerStandIn server = new GameServerStandIn(EngineHost.ResourcesRoot))
            {
                server.Start();
                string dataDir = GameRun.NewDataDir();
                // Pending runs first and leaves a paid purchase unverified for Restarted to find.
                Isolated.Run(typeof(ShopTests), nameof(Pending), server, dataDir);
                Isolated.Run(typeof(ShopTests), nameof(Restarted), server, dataDir);
            }
        }

        private static void Pending(GameServerStandIn server, string dataDir)
        {
            GameRun run = ToMyPage(0, server, dataDir);
            GoogleIAB.TestPaysNext("coin_600", 600);
            // The verify answers 500, so the purchase stays paid but unconsumed and no coin is
            // given.
            run.Server.NextHttpStatus(500, "/common/api/charge/verify");
            BuyCoins(run, "コイン600");
            GameRun.Tap(GameRun.Find<AgeConfirmMenu>().olderBtn);
            run.Until(() => run.Count("POST /common/api/charge/verify") == 1, "the failed verify");
            EngineHost.RunFrames(10);
            Assert.Equal(0, PlayerDataGetter.GetPlayer().coin);
        }

        /// <summary>The app started again on the same device: My Page replays the store's owned purchase.</summary>
        private static void Restarted(GameServerStandIn server, string dataDir)
        {
            // Same server and data dir as Pending, so the client signs in as Pending's player.
            GameRun run = GameRun.Start(server, dataDir);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => EngineHost.Log.Any(l => l.StartsWith("consumePurchaseSucceededEvent")), "the purchase replayed and consumed");
            EngineHost.RunFrames(30);
            // verified once more, its coin given once
            Assert.Equal(2, run.Count("POST /common/api/charge/verify"));
            // The coin is given once, 630 in total, not twice.
            Assert.Equal(630, PlayerDataGetter.GetPlayer().coin + PlayerDataGetter.GetPlayer().free_coin);
            Assert.Equal("630", SceneConstant.sceneContainer.header.coin.text);
        }

        /// <summary>Opens the coin shop from the header and taps the pack's buy button.</summary>
        private static void BuyCoins(GameRun run, string pack)
        {
            GameRun.Tap(SceneConstant.sceneContainer.header.coinBuy);
            // Three packs show the coin shop has loaded.
            run.Until(() => Object.FindObjectsOfType<CoinBuyThumb>().Length == 3, "the coin shop");
            EngineHost.RunFrames(1);
            GameRun.Tap(Object.FindObjectsOfType<CoinBuyThumb>().First(t => t.costTitle.text == pack).buyBtn);
            // Two frames for the age menu or the store call to follow the tap.
            EngineHost.RunFrames(2);
        }

        private static ShopTop OpenShop(GameRun run)
        {
            // The full shop opens from the side menu.
            GameRun.Tap(GameRun.Find<SideMenu>().shopBtn);
            run.Until(() => GameRun.Find<ShopTop>() != null, "the shop");
            EngineHost.RunFrames(1);
            return GameRun.Find<ShopTop>();
        }

        /// <summary>A registered player (past the tutorial) with that much el, at My Page.</summary>
        private static GameRun ToMyPage(int money = 0, GameServerStandIn server = null, string dataDir = null)
        {
            // A null server or data dir is passed on to GameRun.Start as given.
            GameRun run = GameRun.Start(server, dataDir);
            string device = GameRun.Register(run.Server).deviceId;
            // The el is given on the server before sign-in, so the client loads it.
            run.Server.GiveMoney(device, money);
            AppSystemInfo.PlayerDeviceOveride(device);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<StartBumper>().startButton);
            run.Until(() => GameRun.Find<MyPage>() != null, "my page");
            EngineHost.RunFrames(5);
            return run;
        }
    }
}
