using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Album;
using Game.Main.Item;
using Game.Main.Jacket;
using Game.Main.StoryPage;
using Game.Main.MyPage;
using Game.Main.Present;
using Game.Util;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Jacket edit, material selling, storage expansion, album, item list.</summary>
    public class JacketTests
    {
        /// <summary>
        /// Two bodies run in separate load contexts but share one server and one data folder.
        /// EditAndSave stores the edit, and SignInAgain then reads it back with fresh statics, so
        /// the check cannot pass on memory left over from the first run.
        /// </summary>
        [Fact]
        public void Jacket_edit_puts_on_parts_for_both_characters_and_the_scene_and_keeps_them_after_a_new_sign_in()
        {
            // The server is started here because GameRun.Start only starts a server it creates
            // itself. The using block keeps it alive across both runs.
            using (GameServerStandIn server = new GameServerStandIn(EngineHost.ResourcesRoot))
            {
                server.Start();
                // Both runs get the same folder, so the second starts with whatever the first left
                // on disk. SignInAgain sets no device id before tapping start.
                string dataDir = GameRun.NewDataDir();
                Isolated.Run(typeof(JacketTests), nameof(EditAndSave), server, dataDir);
                Isolated.Run(typeof(JacketTests), nameof(SignInAgain), server, dataDir);
            }
        }

        private static void EditAndSave(GameServerStandIn server, string dataDir)
        {
            GameRun run = SignedIn(GameRun.Start(server, dataDir));
            JacketEdit edit = OpenJacketEdit();
            // The first tab is character A's card (switching to CardB later gives isCharaA false).
            // Wearing its first priced part gives SignInAgain its expected body id of 900 +
            // character id, which is 901 for character 1 from Register.
            Wear(ForSale(edit));
            Tab(edit, "CardB_Btn");
            // The same on character B's card, giving 902 for character 2.
            Wear(ForSale(edit));
            // the page's kinds, face (which hides the package panel) and make, then back to body by one tap
            CardPage card = edit.tabContainer.GetComponentInChildren<CardPage>();
            // Two frames after each tap let the page switch its kind before the next toggle.
            foreach (UnityEngine.UI.Toggle toggle in new[] { card.faceToggle, card.makingToggle, card.bodyToggle })
            {
                GameRun.Tap(toggle);
                EngineHost.RunFrames(2);
            }
            // After face and make, one tap on body brings the card page back shown, with body as
            // its item kind.
            Assert.Equal((ItemType.body, true), (card.itemType, card.gameObject.activeInHierarchy));
            // The three toggles act as one group: only the last one tapped stays on.
            Assert.Equal(new[] { true, false, false }, new[] { card.bodyToggle, card.faceToggle, card.makingToggle }.Select(t => t.isOn));
            Tab(edit, "Scene_Btn");
            // The scene tab opens on background, so this wear sets the background that SignInAgain
            // expects as 402.
            Wear(ForSale(edit));
            ScenePage scene = edit.tabContainer.GetComponentInChildren<ScenePage>();
            // For logo and then effect, a priced part is worn; SignInAgain expects 502 and 602.
            foreach (UnityEngine.UI.Toggle toggle in new[] { scene.logoToggle, scene.effectToggle })
            {
                GameRun.Tap(toggle);
                EngineHost.RunFrames(2);
                Wear(ForSale(edit));
            }
            Assert.Equal(new[] { false, false, true }, new[] { scene.bgToggle, scene.logoToggle, scene.effectToggle }.Select(t => t.isOn));
            // back to a tab seen before, by one tap: its row turned the scene tab off
            Tab(edit, "CardB_Btn");
            // The tab row records the tab by name, and CardB means the second character is edited.
            Assert.Equal(("CardB_Btn", false), (edit.currentTabName, edit.isCharaA));
            Assert.NotNull(edit.tabContainer.GetComponentInChildren<CardPage>());
            Tab(edit, "Setting_Btn");
            Assert.NotNull(edit.tabContainer.GetComponentInChildren<SetPage>());
            // Save sends every part worn above; the run ends at the answer and leaves the popup
            // open, since its load context is dropped.
            GameRun.Tap(edit.saveBtn);
            run.Until(() => GameRun.Popup() != null && GameRun.Popup().textField.text == LanguageJP.SAVE_COMPLETE, "the save's answer");
        }

        private static void SignInAgain(GameServerStandIn server, string dataDir)
        {
            // The second run uses no SignedIn: it starts on the shared server and folder and
            // simply taps start.
            GameRun run = GameRun.Start(server, dataDir);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<Game.StartSplash.StartBumper>().startButton);
            run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene");
            // Single requires exactly one character group for this player.
            var group = PlayerDataGetter.GetPlayerCharacterGroupDictionary().Values.Single();
            Assert.All(group.player_character_list, c => Assert.Equal(900 + c.m_character_id, c.body_m_jacket_material_id));
            Assert.Equal(new[] { 402, 502, 602 }, new[] { group.background_m_jacket_material_id, group.logo_m_jacket_material_id, group.effect_m_jacket_material_id });
        }

        [Fact]
        public void Leaving_the_jacket_edit_with_unsaved_changes_asks_and_saves() => Isolated.Run(typeof(JacketTests), nameof(LeaveUnsaved));

        private static void LeaveUnsaved()
        {
            GameRun run = SignedIn(GameRun.Start());
            JacketEdit edit = OpenJacketEdit();
            // First pass, with nothing changed: back leaves at once, with no save popup and with
            // the Jacket page removed.
            GameRun.Tap(edit.backBtn);
            EngineHost.RunFrames(2);
            Assert.Null(GameRun.Find<JacketSavePopup>());
            Assert.Null(SceneConstant.sceneContainer.pageContainer.FindChild("Jacket"));
            // back on My Page before the header's hide slide ended: the header stays shown
            EngineHost.RunFrames(60);
            // After 60 more frames the header is still active.
            Assert.True(SceneConstant.sceneContainer.header.gameObject.activeSelf);

            edit = OpenJacketEdit();
            // Second pass: one worn part makes back ask through JacketSavePopup, whose confirm
            // handler is called directly.
            Wear(ForSale(edit));
            GameRun.Tap(edit.backBtn);
            EngineHost.RunFrames(2);
            GameRun.Find<JacketSavePopup>().ConfirmClickedHandler();
            run.Until(() => GameRun.Popup() != null && GameRun.Popup().textField.text == LanguageJP.SAVE_COMPLETE, "the save's answer");
            // Yes closes the save's answer; the Jacket page is then gone too.
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            EngineHost.RunFrames(2);
            Assert.Null(SceneConstant.sceneContainer.pageContainer.FindChild("Jacket"));
            // Exactly one edit request: the confirmation saved once.
            Assert.Equal(1, run.Count("POST /api/jacket/edit"));
        }

        [Fact]
        public void Selling_two_materials_adds_their_prices_to_the_money_and_takes_them_away() => Isolated.Run(typeof(JacketTests), nameof(SellTwo));

        private static void SellTwo()
        {
            GameRun run = SignedIn(GameRun.Start());
            JacketEdit edit = OpenJacketEdit();
            // Money is read before selling, so the assertion below adds the two sell prices to
            // this value.
            int money = PlayerDataGetter.GetPlayer().money;
            // One material is sold from the storage tab and one from the scene tab, and each
            // thumbnail comes from ForSale on the tab shown.
            Tab(edit, "Storage_Btn");
            MJacketMaterial body = Sell(run, ForSale(edit));
            Tab(edit, "Scene_Btn");
            MJacketMaterial background = Sell(run, ForSale(edit));
            Assert.Equal(money + body.sell_price + background.sell_price, PlayerDataGetter.GetPlayer().money);
            // No player item may still hold either sold material id.
            Assert.DoesNotContain(PlayerDataGetter.GetPlayerItemDictionary().Values, i => i.m_jacket_material_id == body.id || i.m_jacket_material_id == background.id);
            // The scene tab's thumbnails are rebuilt without the sold background.
            Assert.DoesNotContain(Thumbs(edit), t => t.playerItem.jacketMaterial.id == background.id);
        }

        [Fact]
        public void A_worn_material_is_not_for_sale() => Isolated.Run(typeof(JacketTests), nameof(SellWorn));

        private static void SellWorn()
        {
            GameRun run = SignedIn(GameRun.Start());
            JacketEdit edit = OpenJacketEdit();
            // The part is worn and saved, so the server records it as worn.
            JacketMakingThumb1 stage = ForSale(edit);
            Wear(stage);
            GameRun.Tap(edit.saveBtn);
            run.Until(() => GameRun.Popup() != null && GameRun.Popup().textField.text == LanguageJP.SAVE_COMPLETE, "the save's answer");
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);

            // ForSale is called again after the save, and the check relies on it giving the same
            // worn thumbnail.
            stage = ForSale(edit);
            stage.OnPointerDown(new PointerEventData(EventSystem.current));
            // 45 frames of holding down is the long press that opens the sell popup; its disabling
            // overlay must be shown for a worn part.
            EngineHost.RunFrames(45);
            Assert.True(GameRun.Find<JacketSellPopup>().diableBtn.activeSelf);
        }

        /// <summary>A long press on the thumbnail, Sell in its popup, Yes in the confirmation; gives the sold material.</summary>
        private static MJacketMaterial Sell(GameRun run, JacketMakingThumb1 thumb)
        {
            // The material is read before the sale, because the sold thumbnail stops showing it
            // afterwards.
            MJacketMaterial material = thumb.playerItem.jacketMaterial;
            thumb.OnPointerDown(new PointerEventData(EventSystem.current));
            EngineHost.RunFrames(45);
            // the finger lifts after the long press: the click that follows puts nothing on
            thumb.OnPointerUp(new PointerEventData(EventSystem.current));
            thumb.OnPointerClick(new PointerEventData(EventSystem.current));
            // canCancle false shows that the click after the long press was ignored and wore
            // nothing.
            Assert.False(thumb.canCancle);
            // Sell and the confirmation are invoked through their handlers, not by taps.
            GameRun.Popup().GetComponentInChildren<JacketSellPopup>().SellClickHandler();
            EngineHost.RunFrames(1);
            GameRun.Find<JacketSaveConfirm>().ConfirmClickeHandler();
            run.Until(() => GameRun.Find<JacketSellCompletePopup>() != null, "the sale's answer");
            // Yes closes the sale's complete popup; two frames let the page refresh.
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            EngineHost.RunFrames(2);
            return material;
        }

        [Fact]
        public void Item_list_routes_each_item_by_its_type() => Isolated.Run(typeof(JacketTests), nameof(ItemRouting));

        private static void ItemRouting()
        {
            // Reward row 901 gives this player one of each usable item.
            GameRun run = SignedIn(GameRun.Start(), Items);
            OpenItems(run);
            // Type 9 cannot be used: its thumbnail shows notActive and its detail button is
            // disabled, so a tap would do nothing.
            ItemThumb medal = ItemThumbs().Single(t => t.playerItem.item_type == 9);
            Assert.True(medal.notActive.activeSelf);
            Assert.False(medal.detailBtn.enabled);

            // AP is full at the start, so the AP dialog holds its use back
            GameRun.Tap(ItemThumbs().Single(t => t.playerItem.item_type == 8).detailBtn);
            EngineHost.RunFrames(1);
            ItemUseCommonDlg apDialog = GameRun.Find<ItemUseCommonDlg>();
            Assert.False(apDialog.useBtn.enabled);
            Assert.True(apDialog.notActive.activeSelf);
            GameRun.Tap(apDialog.closeBtn);
            EngineHost.RunFrames(1);

            // Type 13 opens FavorUpItemDlg instead of the common use dialog.
            GameRun.Tap(ItemThumbs().Single(t => t.playerItem.item_type == 13).detailBtn);
            Assert.NotNull(GameRun.Find<FavorUpItemDlg>());
            Assert.Null(GameRun.Find<ItemUseCommonDlg>());
            // The favour dialog is destroyed directly, since no close is tapped; Destroy takes
            // effect at the frame's end, before Use pumps frames.
            UnityEngine.Object.Destroy(GameRun.Find<FavorUpItemDlg>().gameObject);

            // Type 12 goes through its own route, and with only one held, its thumbnail then
            // disappears.
            Use(run, 12);
            Assert.Equal(1, run.Count("POST /api/charactergroup/add_apace"));
            Assert.DoesNotContain(ItemThumbs(), t => t.playerItem.item_type == 12);
        }

        [Fact]
        public void Space_items_raise_the_material_and_snapshot_limits() => Isolated.Run(typeof(JacketTests), nameof(AddSpace));

        private static void AddSpace()
        {
            GameRun run = SignedIn(GameRun.Start(), Items);
            var limit = PlayerDataGetter.GetPlayerJacketLimit();
            int materials = limit.jacket_material_limit_num, snapshots = limit.jacket_save_limit_num;
            OpenItems(run);
            // Type 11 raises the material limit and type 10 the snapshot limit, each by its master
            // item's value.
            Use(run, 11);
            Use(run, 10);
            limit = PlayerDataGetter.GetPlayerJacketLimit();
            Assert.Equal(materials + (int)MasterData.GetMItemByType(11).value, limit.jacket_material_limit_num);
            Assert.Equal(snapshots + (int)MasterData.GetMItemByType(10).value, limit.jacket_save_limit_num);
            Assert.DoesNotContain(ItemThumbs(), t => t.playerItem.item_type == 10 || t.playerItem.item_type == 11);
        }

        [Fact]
        public void Without_a_space_item_left_the_use_is_refused() => Isolated.Run(typeof(JacketTests), nameof(NoSpaceItem));

        private static void NoSpaceItem()
        {
            GameRun run = SignedIn(GameRun.Start(), Items);
            OpenItems(run);
            // a second dialog for the same item, opened before the first one uses it
            GameRun.Tap(ItemThumbs().Single(t => t.playerItem.item_type == 10).detailBtn);
            EngineHost.RunFrames(1);
            ItemUseCommonDlg stale = GameRun.Find<ItemUseCommonDlg>();
            stale.gameObject.SetActive(false);
            // Use spends the only type 10 item; the snapshot limit is read after that.
            Use(run, 10);
            int snapshots = PlayerDataGetter.GetPlayerJacketLimit().jacket_save_limit_num;
            stale.gameObject.SetActive(true);
            // The stale dialog's Use sends a second add_space request, which the count of 2
            // awaits.
            GameRun.Tap(stale.useBtn);
            run.Until(() => run.Count("POST /api/player/add_space") == 2, "the second use");
            EngineHost.RunFrames(10);
            // Ten frames for the refused answer to be handled; the limit must not rise again.
            Assert.Equal(snapshots, PlayerDataGetter.GetPlayerJacketLimit().jacket_save_limit_num);

            // the same for the team-slot item: the refused use closes its dialog, as the failure branch does
            GameRun.Tap(ItemThumbs().Single(t => t.playerItem.item_type == 12).detailBtn);
            EngineHost.RunFrames(1);
            stale = GameRun.Find<ItemUseCommonDlg>();
            stale.gameObject.SetActive(false);
            Use(run, 12);
            stale.gameObject.SetActive(true);
            GameRun.Tap(stale.useBtn);
            run.Until(() => GameRun.Find<ItemUseCommonDlg>() == null, "the refused team-slot use answered");
            // The save dictionary stays at 2: the one accepted team-slot use and no more.
            Assert.Equal(2, PlayerDataGetter.GetPlayerSaveDictionary().Count);
            // The item page is closed before the album is opened.
            GameRun.Tap(GameRun.Find<Game.Main.Item.Item>().closeBtn);

            // the album's spread button now offers the shop instead
            AlbumDetails details = OpenAlbumDetails(run);
            AlbumTab(details, "Jacket_Btn");
            GameRun.Tap(details.tabContainer.GetComponentInChildren<JacketPage>().SpreadBtn);
            Assert.NotNull(GameRun.Find<Game.Main.Menu.ItemUseLackDlg>());
        }

        // the m_reward row of the shipped data with one of each usable item (a new player has the
        // materials of NEW_PLAYER_M_REWARD_ID's row already)
        private const int Items = 901;

        /// <summary>A player registered on the server, who receives the rewards as presents (a serial code each), then signs in to My Page.</summary>
        private static GameRun SignedIn(GameRun run, params int[] rewards)
        {
            // The player is registered through the server routes before the game signs in, so the
            // presents are already there at sign-in.
            string device = GameRun.Register(run.Server).deviceId;
            foreach (int reward in rewards)
            {
                // Each reward gets its own serial code, named after the reward row.
                run.Server.AddSerialCode("JACKET" + reward, reward);
                // Receiving the code puts a present in the message box; the box's last entry is
                // taken as that new present.
                JsonNode box = GameRun.Post(run.Server, "/api/serial_code/receive", "{\"serial_code\":\"JACKET" + reward + "\"}", device)["UPDATE_INFO"]["message_box_list"];
                GameRun.Post(run.Server, "/api/mail/receive", "{\"player_mail_ids\":[" + box.AsArray().Last()["id"] + "]}", device);
            }
            // The override makes the game sign in as the registered player.
            AppSystemInfo.PlayerDeviceOveride(device);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<Game.StartSplash.StartBumper>().startButton);
            run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene");
            return run;
        }

        /// <summary>The side menu's item button opens the item list over My Page.</summary>
        private static void OpenItems(GameRun run)
        {
            // Ten frames let My Page settle before the side menu is tapped.
            EngineHost.RunFrames(10);
            GameRun.Tap(SceneConstant.sceneContainer.header.sideMenu.itemBtn);
            run.Until(() => ItemThumbs().Count > 0, "the item list");
            EngineHost.RunFrames(1);
        }

        private static List<ItemThumb> ItemThumbs()
        {
            Game.Main.Item.Item page = GameRun.Find<Game.Main.Item.Item>();
            // With no item page, an empty list lets the Until poll run before the page exists. The
            // grid's inactive or empty cells are left out.
            return page == null ? new List<ItemThumb>() : page.grid.GetComponentsInChildren<ItemThumb>().Where(t => t.gameObject.activeInHierarchy && t.playerItem != null).ToList();
        }

        /// <summary>Use on the item's thumbnail, then Use in the dialog, then OK on the answer.</summary>
        private static void Use(GameRun run, int itemType)
        {
            GameRun.Tap(ItemThumbs().Single(t => t.playerItem.item_type == itemType).detailBtn);
            EngineHost.RunFrames(1);
            // The check comes before the tap because a tap on a disabled button does nothing. A
            // disabled button then fails here rather than in a wait that times out.
            Assert.True(GameRun.Find<ItemUseCommonDlg>().useBtn.enabled);
            GameRun.Tap(GameRun.Find<ItemUseCommonDlg>().useBtn);
            // The success popup is recognised by its title text.
            run.Until(() => GameRun.Popup() != null && GameRun.Popup().title.text == LanguageJP.ITEM_USE_USERSUCCEED_COMMON_TITLE, "the use's answer");
            // OK closes it, and two frames let the list drop or refresh the used item.
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            EngineHost.RunFrames(2);
        }

        [Fact]
        public void Album_tabs_show_locked_and_opened_rows_and_a_replay_returns_to_the_album() => Isolated.Run(typeof(JacketTests), nameof(BrowseAlbum));

        private static void BrowseAlbum()
        {
            GameRun run = SignedIn(GameRun.Start());
            AlbumDetails details = OpenAlbumDetails(run);

            // the CG tab opens first: the prologue's picture is open, the other is locked
            List<AlbumThumb> cgs = AlbumThumbs(details).OrderBy(t => !t.albumItem.isOpened).ToList();
            Assert.Equal(new[] { true, false }, cgs.Select(t => t.albumItem.isOpened));
            Assert.True(cgs[1].lockBg.activeSelf);
            Assert.False(cgs[1].albumButton.enabled);
            // An opened CG is tapped, and Yes in its confirmation shows the PhotoView.
            GameRun.Tap(cgs[0].albumButton);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            Assert.NotNull(GameRun.Find<Game.Common.PhotoMusicView.PhotoView>());

            AlbumTab(details, "Music_Btn");
            List<AlbumThumb> music = AlbumThumbs(details).OrderBy(t => !t.albumMusic.isOpened).ToList();
            Assert.Equal(new[] { true, false }, music.Select(t => t.albumMusic.isOpened));
            // An opened track is tapped, and Yes in its confirmation shows the MusicView.
            GameRun.Tap(music[0].albumButton);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            Assert.NotNull(GameRun.Find<Game.Common.PhotoMusicView.MusicView>());

            AlbumTab(details, "Scenario_Btn");
            List<AlbumThumb> scenarios = AlbumThumbs(details).OrderBy(t => !t.albumScenario.isOpened).ToList();
            Assert.Equal(new[] { true, false }, scenarios.Select(t => t.albumScenario.isOpened));
            // The scenario replay is confirmed with Yes, and the wait is for the log to report
            // that scenario "3" ended.
            GameRun.Tap(scenarios[0].albumButton);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            run.Until(() => EngineHost.Log.Any(l => l.Contains("end of scenario \"3\"")), "the replay");
            // The return must leave the album itself open with its detail page closed.
            run.Until(() => SceneConstant.sceneContainer.pageContainer.FindChild("Album") != null
                && SceneConstant.sceneContainer.pageContainer.FindChild("AlbumDetail") == null, "back in the album");
        }

        /// <summary>The side menu's album button, then the album's all-characters item (its last).</summary>
        private static AlbumDetails OpenAlbumDetails(GameRun run)
        {
            EngineHost.RunFrames(10);
            GameRun.Tap(SceneConstant.sceneContainer.header.sideMenu.albumBtn);
            run.Until(() => GameRun.Find<Album>() != null, "the album");
            EngineHost.RunFrames(2);
            // ItemClicked is called directly on the last character item, which is the
            // all-characters one.
            GameRun.Find<Album>().container.GetComponentsInChildren<AlbumCharacterItem>().Last().ItemClicked();
            EngineHost.RunFrames(5);
            // The detail page is looked up by its child name in the page container.
            return SceneConstant.sceneContainer.pageContainer.FindChild("AlbumDetail").GetComponent<AlbumDetails>();
        }

        /// <summary>The album tab's toggle tapped in its tab row (the row MyPage.cs:462 names).</summary>
        private static void AlbumTab(AlbumDetails details, string name)
        {
            // Toggles are tapped by their path under the album detail's tab row.
            GameRun.Tap(details.transform.FindChild("Content/Middle/TitleContainer/TabButtonGroup/" + name).GetComponent<Toggle>());
            EngineHost.RunFrames(5);
        }

        private static List<AlbumThumb> AlbumThumbs(AlbumDetails details)
        {
            return details.tabContainer.GetComponentsInChildren<AlbumThumb>().Where(t => t.gameObject.activeInHierarchy).ToList();
        }

        /// <summary>My Page's jacket button opens the Jacket page, whose JacketEdit the real prefab carries.</summary>
        private static JacketEdit OpenJacketEdit()
        {
            EngineHost.RunFrames(10);
            GameRun.Tap(GameRun.Find<MyPage>().jacketButton);
            // The Jacket page can be looked up right after the tap, before any frame runs; the
            // five frames that follow let it fill its tabs.
            JacketEdit edit = SceneConstant.sceneContainer.pageContainer.FindChild("Jacket").GetComponent<JacketEdit>();
            EngineHost.RunFrames(5);
            return edit;
        }

        /// <summary>The tab's toggle tapped in its tab row (the row ShopJacketGachaBuySuccessDlg.cs:142 names).</summary>
        private static void Tab(JacketEdit edit, string name)
        {
            // The path runs to the editor's tab row, and five frames let the new tab fill in.
            GameRun.Tap(edit.transform.Find("Right/JacketContainer/TabButtonGroup/" + name).GetComponent<Toggle>());
            EngineHost.RunFrames(5);
        }

        /// <summary>The thumbnails the open page shows.</summary>
        private static List<JacketMakingThumb1> Thumbs(JacketEdit edit)
        {
            // Only active thumbnails count, because the tab container can hold hidden ones.
            return edit.tabContainer.GetComponentsInChildren<JacketMakingThumb1>().Where(t => t.gameObject.activeInHierarchy).ToList();
        }

        /// <summary>The first thumbnail of a material with a price (the starting set's, not a default part).</summary>
        private static JacketMakingThumb1 ForSale(JacketEdit edit)
        {
            // First throws when the open tab shows no priced material.
            return Thumbs(edit).First(t => t.playerItem.jacketMaterial.sell_price > 0);
        }

        private static void Wear(JacketMakingThumb1 thumb)
        {
            // A click on a thumbnail puts its part on; two frames let the preview update.
            thumb.OnPointerClick(new PointerEventData(EventSystem.current));
            EngineHost.RunFrames(2);
        }

        [Fact]
        public void A_snapshot_from_the_camera_is_deleted_from_the_albums_jacket_tab() => Isolated.Run(typeof(JacketTests), nameof(DeleteSnapshot));

        private static void DeleteSnapshot()
        {
            GameRun run = SignedIn(GameRun.Start());
            EngineHost.RunFrames(10);
            MyPage page = GameRun.Find<MyPage>();
            EngineHost.RunFrames(2);
            // After one snapshot the album's jacket saves must hold exactly one entry.
            Snapshot(run, page);
            Assert.Single(PlayerDataGetter.GetPlayerAlbumJacketSaveDictionary());

            AlbumDetails details = OpenAlbumDetails(run);
            AlbumTab(details, "Jacket_Btn");
            // The picture opens JacketDlg, and Delete asks for a confirmation answered with Yes.
            GameRun.Tap(details.tabContainer.GetComponentInChildren<JacketPicture>().pictureBtn);
            EngineHost.RunFrames(1);
            GameRun.Tap(GameRun.Find<JacketDlg>().DeleteBtn);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            run.Until(() => GameRun.Popup() != null && GameRun.Popup().textField.text == LanguageJP.DELETE_CONFIRM_COMPLETE_DLG, "the deletion's answer");
            // The local dictionary is empty once the deletion's answer arrives.
            Assert.Empty(PlayerDataGetter.GetPlayerAlbumJacketSaveDictionary());
            EngineHost.RunFrames(5);
            // Five frames later no active picture is left on the tab.
            Assert.Empty(details.tabContainer.GetComponentsInChildren<JacketPicture>().Where(p => p.gameObject.activeInHierarchy));
        }

        [Fact]
        public void A_camera_over_the_limit_arranges_the_snapshots_on_the_albums_jacket_tab() => Isolated.Run(typeof(JacketTests), nameof(ArrangeSnapshots));

        private static void ArrangeSnapshots()
        {
            GameRun run = SignedIn(GameRun.Start());
            EngineHost.RunFrames(10);
            MyPage page = GameRun.Find<MyPage>();
            int limit = PlayerDataGetter.GetPlayerJacketLimit().jacket_save_limit_num;
            // Snapshots are taken up to the player's limit, each one confirmed and acknowledged.
            for (int i = 0; i < limit; i++)
            {
                Snapshot(run, page);
            }
            // One camera tap past the limit opens PackageFull; its set button leads to the album's
            // jacket tab instead of saving.
            GameRun.Tap(page.cameraButton);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            GameRun.Tap(GameRun.Find<PackageFull>().setBtn);
            EngineHost.RunFrames(5);
            AlbumDetails details = GameRun.Find<AlbumDetails>();
            // The tab shows exactly limit pictures, and the server saw limit add requests, so the
            // extra attempt sent none.
            Assert.Equal(limit, details.tabContainer.GetComponentsInChildren<JacketPicture>().Count(p => p.gameObject.activeInHierarchy));
            Assert.Equal(limit, run.Count("POST /api/jacketsnap/add"));
        }

        /// <summary>My Page's camera: the jacket saved to the album.</summary>
        private static void Snapshot(GameRun run, MyPage page)
        {
            // Camera, Yes in its confirmation, then OK on the save's answer.
            GameRun.Tap(page.cameraButton);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            run.Until(() => GameRun.Popup() != null && GameRun.Popup().textField.text == LanguageJP.SAVE_COMPLETE, "the snapshot");
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
        }
    }
}
