using System.Linq;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Module;
using Game.Common.Scene;
using Game.Main.Gacha;
using Game.Main.MyPage;
using Game.Main.Shop;
using Game.StartSplash;
using Game.Util;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>J35-J40 and J67: gacha, the shop, coins through billing, purchase history, unfinished purchases.</summary>
    public class ShopTests
    {
        [Fact]
        public void Gacha_draw_spends_a_medal_for_a_material_and_a_draw_without_one_offers_the_item_shop() => Isolated.Run(typeof(ShopTests), nameof(Gacha));

        private static void Gacha()
        {
            GameRun run = ToMyPage(100);
            GameRun.Tap(GameRun.Find<MyPage>().gachaButton);
            run.Until(() => GameRun.Find<GachaThumb>() != null, "the gacha list");
            EngineHost.RunFrames(2);
            Assert.Equal(new[] { "ジャケットガチャ", "はじめてガチャ" }.ToHashSet(), Object.FindObjectsOfType<GachaThumb>().Select(t => t.name.text).ToHashSet());
            Object.FindObjectsOfType<GachaThumb>().First(t => t.name.text == "ジャケットガチャ").OnPointerClick(null);
            EngineHost.RunFrames(2);
            GachaDetail detail = GameRun.Find<GachaDetail>();

            // no medal: the dialog offers the item shop, where a medal costs 100 el
            GameRun.Tap(detail.gachaBtn);
            GachaConfirmDlg lack = GameRun.Find<GachaConfirmDlg>();
            Assert.True(lack.goToShopBtn.gameObject.activeSelf);
            GameRun.Tap(lack.goToShopBtn);
            run.Until(() => GameRun.Find<ItemBuyThumb>() != null, "the item shop");
            EngineHost.RunFrames(1);
            GameRun.Tap(Object.FindObjectsOfType<ItemBuyThumb>().First(t => t.decripteTxt.text == "ガチャメダル").buyBtn);
            EngineHost.RunFrames(1);
            GameRun.Tap(GameRun.Find<ShopOtherBuyConfirm>().buyConfirmBtn);
            run.Until(() => GameRun.Find<ShopJacketGachaBuySuccessDlg>() != null, "the medal bought");
            Assert.Equal(0, PlayerDataGetter.GetPlayer().money);
            Assert.Equal("1", detail.gachaMoney.text);

            GameRun.Tap(detail.gachaBtn);
            GameRun.Tap(Object.FindObjectsOfType<GachaConfirmDlg>().Last().gachaBtn);
            run.Until(() => GameRun.Find<GachaAnim>() != null, "the episode, then the reveal");
            Assert.Contains("AdvEngine: start scenario \"ut_gacha01_001\"", EngineHost.Log);
            EngineHost.RunFrames(100);
            GameRun.Tap(GameRun.Find<GachaAnim>().button);
            GachaGet get = GameRun.Find<GachaGet>();
            Assert.Equal("星空", get.itemTitle.text);
            Assert.Equal(1, BELLocalPlayerData.GetPlayerItemNum(402));
            Assert.Null(BELLocalPlayerData.GetPlayerItemByType(9));

            // draw again with no medal left: the lack dialog, and nothing is sent
            EngineHost.RunFrames(70);
            GameRun.Tap(get.continueGachaBtn);
            Assert.True(Object.FindObjectsOfType<GachaConfirmDlg>().Last().goToShopBtn.gameObject.activeSelf);
            Assert.Equal(1, run.Count("POST /api/gacha/pay"));
        }

        [Fact]
        public void Shop_tabs_open_and_an_item_and_a_material_are_bought_with_el_but_not_with_too_little() => Isolated.Run(typeof(ShopTests), nameof(Shop));

        private static void Shop()
        {
            GameRun run = ToMyPage(800);
            ShopTop top = OpenShop(run);
            GameRun.Tap(top.ticketBuyBtn);
            run.Until(() => Object.FindObjectsOfType<TicketBuyThumb>().Length == 2, "the ticket tab");
            GameRun.Tap(top.coinBuyBtn);
            run.Until(() => Object.FindObjectsOfType<CoinBuyThumb>().Length == 3, "the coin tab");
            GameRun.Tap(top.itemBuyBtn);
            run.Until(() => Object.FindObjectsOfType<ItemBuyThumb>().Length == 4, "the item tab");
            EngineHost.RunFrames(1);

            // two confirm dialogs of a 500 el item opened at 800 el: the first buys, the second is refused
            ItemBuyThumb slot = Object.FindObjectsOfType<ItemBuyThumb>().First(t => t.decripteTxt.text == "アルバム枠");
            GameRun.Tap(slot.buyBtn);
            GameRun.Tap(slot.buyBtn);
            EngineHost.RunFrames(1);
            ShopOtherBuyConfirm[] confirms = Object.FindObjectsOfType<ShopOtherBuyConfirm>();
            Assert.All(confirms, c => Assert.True(c.buyConfirmBtn.enabled));
            GameRun.Tap(confirms[0].buyConfirmBtn);
            run.Until(() => GameRun.Find<ShopBuySuccessDlg>() != null, "the item bought");
            Assert.Equal("300", SceneConstant.sceneContainer.header.money.text);
            Assert.Equal(1, BELLocalPlayerData.GetPlayerItemByType(10).num);
            GameRun.Tap(confirms[1].buyConfirmBtn);
            run.Until(() => GameRun.Popup() != null, "the refusal");
            Assert.Equal(LanguageJP.SHOP_ITEMBUY_ERROR_MAINTEXT, GameRun.Popup().textField.text);
            Assert.Equal(300, PlayerDataGetter.GetPlayer().money);
            Assert.Equal(1, BELLocalPlayerData.GetPlayerItemByType(10).num);

            // a material from the jacket shop's background tab, for 300 el
            GameRun.Tap(top.jacketBuyBtn);
            EngineHost.RunFrames(2);
            GameRun.Find<ShopJacketDlg>().SwitchTabHandler("Background");
            run.Until(() => GameRun.Find<ShopPersonThumb>() != null, "the background tab");
            EngineHost.RunFrames(1);
            GameRun.Tap(GameRun.Find<ShopPersonThumb>().buyBtn);
            EngineHost.RunFrames(1);
            GameRun.Tap(GameRun.Find<ShopPersonBuyConfirm>().buyConfirmBtn);
            run.Until(() => GameRun.Find<ShopJacketGachaBuySuccessDlg>() != null, "the material bought");
            Assert.Equal(1, BELLocalPlayerData.GetPlayerItemNum(402));
            Assert.Equal("0", SceneConstant.sceneContainer.header.money.text);
        }

        private static ShopTop OpenShop(GameRun run)
        {
            GameRun.Tap(GameRun.Find<SideMenu>().shopBtn);
            run.Until(() => GameRun.Find<ShopTop>() != null, "the shop");
            EngineHost.RunFrames(1);
            return GameRun.Find<ShopTop>();
        }

        /// <summary>A registered player (past the tutorial) with that much el, at My Page.</summary>
        private static GameRun ToMyPage(int money = 0)
        {
            GameRun run = GameRun.Start();
            string device = GameRun.Register(run.Server).deviceId;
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
