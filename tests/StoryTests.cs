/*
 * Tests the story as a player sees it, each test in its own Isolated.Run. StoryRun.NewPlayer makes
 * the player, and its setup callback often moves the story on through the server routes before
 * sign-in. The UI is then driven by taps, frame steps and Until waits, and state is checked
 * through PlayerDataGetter, the engine log and request counts. Covered are ticket use and
 * recovery, the fan and jacket checkpoints, the endings and secrets, options and resuming, the
 * backlog file, and resetting, switching and adding teams.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.View;
using Game.Main.Item;
using Game.Main.Menu;
using Game.Main.Prologue;
using Game.Main.StoryPage;
using Game.Prologue;
using Game.Scenario;
using Game.Util;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utage;
using Xunit;

namespace Tests
{
    /// <summary>The story from My Page's story button.</summary>
    public class StoryTests
    {
        [Fact]
        public void Free_ticket_starts_the_chapter_a_choice_moves_favor_and_its_end_shows_the_favor() => Isolated.Run(typeof(StoryTests), nameof(PlayAndChoose));

        private static void PlayAndChoose()
        {
            GameRun run = StoryRun.NewPlayer();
            StoryRun.TapStory(run);
            GameRun.Tap(StoryRun.UseButton(run));
            StoryRun.PlayToEnd(run, "ut_c801_001");
            // Reaching the first scenario's end has cost one free ticket, leaving 4.
            Assert.Equal(4, PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num);
            StoryRun.Choose(run, "一緒に歌おう");
            StoryRun.PlayToEnd(run, "ut_c801_002");
            // Ordering by character id fixes the order, so character 1 is first with 10 favor from
            // the choice and character 2 stays at 0.
            GameRun.Tap(StoryRun.Page<StoryResult>(run, "the chapter's favor result").okButton);
            Assert.Equal(new[] { 10, 0 }, PlayerDataGetter.GetPlayerCharacterList().OrderBy(c => c.m_character_id).Select(c => c.favor_point));
            Assert.NotNull(StoryRun.UseButton(run));
            // Comparing both progress fields as one array checks the new chapter id and its reset
            // status together.
            Assert.Equal(new[] { 805, 0 }, new[] { PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_chapter_id, PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().chapter_status });
        }

        [Fact]
        public void Without_free_tickets_a_ticket_item_is_used_from_the_recover_popup_and_without_any_a_ticket_is_offered() => Isolated.Run(typeof(StoryTests), nameof(RecoverTickets));

        private static void RecoverTickets()
        {
            GameRun run = StoryRun.NewPlayer((server, device) =>
            {
                // four of the five trial tickets used: one ticket item left
                StoryRun.Post(server, device, "/api/player/recover", "{\"item_type\":7,\"num\":4}");
                server.SetFreeTickets(0);
            });
            StoryRun.TapStory(run);
            // With zero free tickets the ticket page has no use button, so UseButton returns null
            // and the ticket-item path is taken instead.
            Assert.Null(StoryRun.UseButton(run));
            GameRun.Tap(GameRun.Find<TicketItemUse>().UseBtn);
            EngineHost.RunFrames(1);
            TicketRecoverPopup popup = GameRun.Find<TicketRecoverPopup>();
            // The popup previews the count the recovery will give, the same free_ticket_num of 1
            // that is checked once the popup has closed.
            Assert.Equal("⇒ 1", popup.SpreadLabel.text);
            GameRun.Tap(popup.ticketUseBtn);
            run.Until(() => GameRun.Find<TicketRecoverPopup>() == null, "the tickets recovered");
            Assert.Equal(1, PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num);
            GameRun.Tap(StoryRun.UseButton(run));
            StoryRun.PlayToEnd(run, "ut_c801_001");
            // Starting the chapter spends that single recovered ticket, so free and item tickets
            // both end at 0.
            Assert.Equal(new[] { 0, 0 }, new[] { PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num, PlayerDataGetter.GetPlayer().player_login_info.ticket_num });
            // the setup's and the popup's
            Assert.Equal(2, run.Count("POST /api/player/recover"));

            // the chapter read to its end: with no ticket left the ticket page offers to buy one
            StoryRun.Choose(run, "一緒に歌おう");
            StoryRun.PlayToEnd(run, "ut_c801_002");
            GameRun.Tap(StoryRun.Page<StoryResult>(run, "the chapter's favor result").okButton);
            Assert.Null(StoryRun.UseButton(run));
            Assert.NotNull(GameRun.Find<TicketItemBuy>());
        }

        [Fact]
        public void A_refused_ticket_recovery_gives_the_use_button_back() => Isolated.Run(typeof(StoryTests), nameof(RefusedRecovery));

        private static void RefusedRecovery()
        {
            // The setup is the same as in RecoverTickets: one ticket item left and no free
            // tickets.
            GameRun run = StoryRun.NewPlayer((server, device) =>
            {
                StoryRun.Post(server, device, "/api/player/recover", "{\"item_type\":7,\"num\":4}");
                server.SetFreeTickets(0);
            });
            StoryRun.TapStory(run);
            GameRun.Tap(GameRun.Find<TicketItemUse>().UseBtn);
            EngineHost.RunFrames(1);
            TicketRecoverPopup popup = GameRun.Find<TicketRecoverPopup>();
            // the last ticket item is used elsewhere first, so the server refuses this one
            StoryRun.Post(run.Server, AppSystemInfo.GetPlayerDeviceId(), "/api/player/recover", "{\"item_type\":7,\"num\":1}");
            GameRun.Tap(popup.ticketUseBtn);
            // The client's ticket_num reaching 0 shows that the reply to the refused recovery has
            // been applied; the extra frames let the popup respond to it.
            run.Until(() => PlayerDataGetter.GetPlayer().player_login_info.ticket_num == 0, "the refusal");
            EngineHost.RunFrames(2);
            // The Unity equality check requires that the popup still exists and that its use
            // button has been enabled again.
            Assert.True(popup != null && popup.ticketUseBtn.enabled);
        }

        [Fact]
        public void Fan_checkpoint_passes_with_enough_fans_to_the_ticket_page() => Isolated.Run(typeof(StoryTests), nameof(FanCheck));

        private static void FanCheck()
        {
            GameRun run = StoryRun.NewPlayer((server, device) =>
            {
                StoryRun.ToFanCheckPoint(server, device);
                server.AddFans(50);
            });
            StoryRun.TapStory(run);
            FanCheckPoint page = StoryRun.Page<FanCheckPoint>(run, "the fan checkpoint");
            // The page shows 100 fans after this setup's extra 50, and its check button is
            // visible.
            Assert.Equal("100", page.currentFan.text);
            Assert.True(page.checkButton.gameObject.activeSelf);
            GameRun.Tap(page.checkButton);
            // Tapping check plays the mission-clear animation, and the ticket page follows only
            // after EndAnimation sends that animation's end event.
            StoryRun.EndAnimation(run);
            run.Until(() => GameRun.Find<TicketCheck>() != null, "the ticket page after the checkpoint");
            // Passing the checkpoint clears m_check_point_id to 0 and moves the chapter on to 803.
            Assert.Equal(new[] { 0, 803 }, new[] { PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_check_point_id, PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_chapter_id });
        }

        [Fact]
        public void Jacket_checkpoint_passes_with_the_key_material_worn_and_plays_its_bonus_scenario() => Isolated.Run(typeof(StoryTests), nameof(JacketCheck));

        private static void JacketCheck()
        {
            // The setup passes the fan checkpoint and gives one free ticket for the third chapter,
            // plus key material 811, which is given and worn so the jacket checkpoint can pass.
            GameRun run = StoryRun.NewPlayer((server, device) =>
            {
                StoryRun.PastFanCheckPoint(server, device);
                server.SetFreeTickets(1);
                server.GiveItem(4, 0, 811, 1);
                server.Wear(811);
            });
            StoryRun.TapStory(run);
            GameRun.Tap(StoryRun.UseButton(run));
            StoryRun.PlayToEnd(run, "ut_c801_005");
            // The third chapter ends at label ut_c801_005, and the bonus dialog that follows is
            // checked by its item's name text.
            Assert.Equal("ストーリーチケット", StoryRun.Page<ChapterBonusItemDlg>(run, "the third chapter's bonus").name.text);
            // a person reads the page a moment, while the chapter's scenario fades out
            EngineHost.RunFrames(90);
            // The key material thumb is clicked through its OnPointerClick with a fresh pointer
            // event, and the page for the worn material then shows its check panel.
            StoryRun.Page<JacketCheckMaterialThumb>(run, "the jacket checkpoint's key material").OnPointerClick(new PointerEventData(EventSystem.current));
            JacketAchieveCheckPoint page = StoryRun.Page<JacketAchieveCheckPoint>(run, "the key material worn");
            Assert.True(page.checkPanel.activeSelf);
            GameRun.Tap(page.checkBtn);
            // As in FanCheck, check is followed by the mission-clear animation's end, which leads
            // to the bonus scenario page.
            StoryRun.EndAnimation(run);
            GameRun.Tap(StoryRun.Page<BonusScenario>(run, "the bonus scenario page").playScenarioBtn);
            run.Until(() => GameRun.Find<StoryResult>() != null, "the favor result after the bonus scenario");
            // The engine log shows that the bonus scenario ran to its end before the favor result
            // appeared.
            Assert.Contains(EngineHost.Log, l => l == "AdvEngine: end of scenario \"ut_b801_001\"");
            // the first choice's 10 and the key material's 10
            Assert.Equal(new[] { 20, 0 }, PlayerDataGetter.GetPlayerCharacterList().OrderBy(c => c.m_character_id).Select(c => c.favor_point));
        }

        [Fact]
        public void Favor_items_at_the_final_checkpoint_reach_the_true_end_which_opens_a_secret_scenario() => Isolated.Run(typeof(StoryTests), nameof(TrueEndAndSecret));

        private static void TrueEndAndSecret()
        {
            GameRun run = StoryRun.NewPlayer((server, device) =>
            {
                StoryRun.PastJacketCheckPoint(server, device);
                // Three free tickets cover the last chapter, the bad ending (leaving the 1 checked
                // later) and the true end. The eight favor items give 8 × 10 favor on top of the
                // existing 20, which reaches 100.
                server.SetFreeTickets(3);
                server.AddFans(9900);
                server.GiveItem(13, 7, 0, 8);
                server.GiveItem(4, 0, 202, 1);
            });
            StoryRun.TapStory(run);
            GameRun.Tap(StoryRun.UseButton(run));
            StoryRun.PlayToEnd(run, "ut_c801_006");
            // the story's last chapter: its page, then the final checkpoint
            ScenarioContinuePage last = StoryRun.Page<ScenarioContinuePage>(run, "the last chapter's page");
            last.OnPointerClick(null);
            // Two clicks take the last chapter's page past its text, after which the final
            // checkpoint page appears.
            last.OnPointerClick(null);
            FinalCheckPoint final = StoryRun.Page<FinalCheckPoint>(run, "the final checkpoint");
            // The gauge reads 20%, the same favor of 20 the jacket test ends with.
            Assert.Equal("20%", final.favorValueText_left.text);
            EngineHost.RunFrames(90);

            // favor 20 of the 50 for a good ending: the bad ending (for a ticket), then the ticket
            // page, whose button leads to the final checkpoint again
            GameRun.Tap(final.endingBtn);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            GameRun.Tap(StoryRun.UseButton(run));
            // The bad ending's scenario ut_e801_005 is confirmed to have ended by the engine log.
            Assert.Contains(EngineHost.Log, l => l == "AdvEngine: end of scenario \"ut_e801_005\"");
            Assert.Equal(1, PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num);
            // The checkpoint page is looked up again after the ending instead of reusing the
            // earlier reference.
            final = StoryRun.Page<FinalCheckPoint>(run, "the final checkpoint after the ending");
            EngineHost.RunFrames(90);
            GameRun.Tap(final.favorUpBtn);
            FavorUpItemDlg favor = StoryRun.Page<FavorUpItemDlg>(run, "the favor item dialog");
            // The dialog starts at one item, so seven right-arrow taps select the eight favor
            // items given in the setup.
            for (int i = 0; i < 7; i++)
            {
                GameRun.Tap(favor.RightArrow);
            }
            GameRun.Tap(favor.useBtn);
            run.Until(() => GameRun.Popup() != null, "the favor item used");
            // Using the items raises a confirmation popup, which is answered Yes; two frames later
            // the gauge reads 100%.
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            EngineHost.RunFrames(2);
            Assert.Equal("100%", final.favorValueText_left.text);

            GameRun.Tap(final.endingBtn);
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            ScenarioEndPage end = StoryRun.Page<ScenarioEndPage>(run, "the true end's page");
            Assert.Contains(EngineHost.Log, l => l == "AdvEngine: end of scenario \"ut_e801_001\"");
            // With full favor the same ending button plays the true end, ut_e801_001, and the
            // progress records ending id 999999.
            Assert.Equal(999999, PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_ending_id);
            EngineHost.RunFrames(30);
            end.OnPointerClick(null);
            // Two clicks leave the end page, and the story button then opens the secrets list
            // instead of a chapter.
            end.OnPointerClick(null);

            StoryRun.TapStory(run);
            StoryRun.Page<SecretScenarioThumb>(run, "the secrets");
            // the secret of character 2's usual face, held and worn
            GameRun.Tap(UnityEngine.Object.FindObjectsOfType<SecretScenarioThumb>().First(t => t.description.text == "いつもの顔で開く").secretImageInfo.GetComponent<Button>());
            GameRun.Tap(StoryRun.Page<SecretDetailJacketCleard>(run, "the jacket secret's detail").viewBtn);
            // Viewing the jacket secret marks secret 802 as read in the client data, and closing
            // the detail lets the list be found again, refreshed.
            run.Until(() => PlayerDataGetter.GetMCharacterSecretDictionary().Values.Any(i => i.m_character_secret_id == 802 && i.has_read == 1), "secret 802 opened");
            GameRun.Tap(GameRun.Find<SecretDetailDlg>().closeBtn);
            StoryRun.Page<SecretScenarioThumb>(run, "the secrets refreshed");
            GameRun.Tap(UnityEngine.Object.FindObjectsOfType<SecretScenarioThumb>().First(t => t.description.text == "ファンと好感度で開く").secretImageInfo.GetComponent<Button>());
            SecretDetailFanFavorSecret detail = StoryRun.Page<SecretDetailFanFavorSecret>(run, "the secret's detail");
            // The secret with the fan-and-favor condition shows its clear panel because the fans
            // and favor from the setup and the items meet it.
            Assert.True(detail.clearPanel.activeSelf);
            GameRun.Tap(detail.viewBtn);
            // The first view tap opens the secret, which is done once every secret is read; the
            // second tap plays its scenario, ut_s801_001.
            run.Until(() => PlayerDataGetter.GetMCharacterSecretDictionary().Values.All(i => i.has_read == 1), "the secret opened");
            EngineHost.RunFrames(2);
            GameRun.Tap(detail.viewBtn);
            run.Until(() => EngineHost.Log.Contains("AdvEngine: end of scenario \"ut_s801_001\""), "the secret scenario");
        }

        [Fact]
        public void Options_are_saved_and_applied_and_a_chapter_left_from_its_menu_resumes_there() => Isolated.Run(typeof(StoryTests), nameof(OptionsAndResume));

        private static void OptionsAndResume()
        {
            GameRun run = StoryRun.NewPlayer();
            StoryRun.TapStory(run);
            GameRun.Tap(StoryRun.UseButton(run));
            // Waiting on the label rather than the scenario's end means the menu is opened while
            // the chapter is still playing.
            run.Until(() => GameRun.Find<ScenarioEngineController>()?.advEngine.ScenarioLabel == "ut_c801_001", "the chapter playing");
            MenuItem(run, LanguageJP.OPTION);
            OptionPopup options = GameRun.Find<OptionPopup>();
            // the prefab's slider change events call the popup's handlers
            EngineHost.RunFrames(2);
            Assert.Equal(50f, options.SpeedSlider.value);
            // Each assignment inside the call sets the slider and passes the same value to its
            // handler, so the slider and the saved value stay in step.
            options.SpeedValueChange(options.SpeedSlider.value = 80);
            options.DepthValueChange(options.DepthSlider.value = 40);
            Assert.Equal(new[] { 80, 40 }, new[] { PlayerPrefs.GetInt(OptionPopup.SPEED_VALUE), PlayerPrefs.GetInt(OptionPopup.DEPTH_VALUE) });
            AdvConfig config = ScenarioController.GetInstance().scenario.advEngine.Config;
            // The saved values reach the running engine's config: speed 80 becomes 0.8, and depth
            // 40 becomes a window transparency of 0.6.
            Assert.Equal(new[] { 0.8f, 0.6f }, new[] { config.MessageSpeed, config.MessageWindowTransparency });
            GameRun.Tap(options.cancelBtn);

            MenuItem(run, LanguageJP.MY_PAGE);
            // Going to My Page and back to the story resumes the chapter straight into the
            // scenario, with no ticket page in between.
            StoryRun.TapStory(run);
            StoryRun.PlayToEnd(run, "ut_c801_001");
            StoryRun.Choose(run, "ひとりで帰る");
            // The other choice leads to ut_c801_003 instead of ut_c801_002. Exactly one choice is
            // posted, and free tickets stay at 4, so resuming costs no second ticket.
            StoryRun.PlayToEnd(run, "ut_c801_003");
            Assert.Equal(1, run.Count("POST /api/scenario/choice"));
            Assert.Equal(4, PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num);
        }

        /// <summary>Opens the scenario's menu and taps its item of that text.</summary>
        private static void MenuItem(GameRun run, string text)
        {
            GameRun.Tap(SceneConstant.scenarioContainer.menuButton);
            EngineHost.RunFrames(2);
            // After two frames the menu's buttons are found by their label text, and Last takes
            // the final match when more than one has it.
            GameRun.Tap(UnityEngine.Object.FindObjectsOfType<ConfirmBtn>().Last(b => b.text.text == text).button);
        }

        [Fact]
        public void A_chapter_backlog_saved_to_its_file_is_read_back_by_either_path() => Isolated.Run(typeof(StoryTests), nameof(BacklogFile));

        private static void BacklogFile()
        {
            // A new data directory keeps the saved file apart from other runs. The chapter group
            // and label set here name the file written and read below.
            EngineHost.DataDir = GameRun.NewDataDir();
            ScenarioData.CurrentChapterGroupID = 801;
            ScenarioData.UtageFileName = "ut_c801_001";
            ScenarioBacklog.AppendText("アオイ", "また明日");
            ScenarioBacklog.SaveText(ScenarioBacklog.Text);
            ScenarioBacklog.SaveChoice("Your choice is", "一緒に歌おう");
            // The file name joins the group id and the label under the scenario text path, here
            // 801_ut_c801_001.
            string file = Game.Scenario.Scenario.SCENARIO_TEXT_PATH + "801_ut_c801_001";
            foreach (string path in new[] { file, Game.FileManager.PathFormat(file) })
            {
                // Each path loads into its own new AdvEngine, so the backlog read from one path
                // cannot carry into the other's check.
                AdvEngine engine = new GameObject("Scenario").AddComponent<AdvEngine>();
                ScenarioBacklog.LoadText(path, engine);
                // Only the texts are compared, the spoken line and then the chosen answer, in the
                // order they were saved.
                Assert.Equal(new[] { "また明日", "一緒に歌おう" }, engine.BacklogManager.Backlogs.Select(b => b.Text));
            }
        }

        [Fact]
        public void A_team_at_its_true_end_is_reset_and_switched_to_from_the_team_switch_page() => Isolated.Run(typeof(StoryTests), nameof(ResetAndSwitch));

        private static void ResetAndSwitch()
        {
            // The setup callback fills firstGroup before sign-in, with the group of the team that
            // has reached its true end.
            int firstGroup = 0;
            GameRun run = StoryRun.NewPlayer((server, device) =>
            {
                StoryRun.ToTrueEnd(server, device);
                server.GiveItem(12, 6, 0, 1);
                // Using the team-slot item returns the save list. Its first entry gives the first
                // team's group, and the last save with group 0 is the empty slot where a team of
                // characters 4 and 8 is created.
                JsonNode saves = StoryRun.Post(server, device, "/api/charactergroup/add_apace", "{\"item_type\":12,\"num\":1}")["UPDATE_INFO"]["player_save_list"];
                firstGroup = (int)saves[0]["player_character_group_id"];
                int emptySave = (int)saves.AsArray().Last(v => (int)v["player_character_group_id"] == 0)["id"];
                StoryRun.Post(server, device, "/api/charactergroup/create", "{\"player_save_id\":" + emptySave + ",\"m_character_id_1\":4,\"m_character_id_2\":8}");
            });
            // After sign-in the new team is current, so the first team is the one whose select
            // image is hidden.
            Assert.NotEqual(firstGroup, PlayerDataGetter.GetPlayer().current_player_character_group_id);
            GameRun.Tap(run.ToMenu().scenarioSwitchBtn);
            StoryRun.Page<ScenarioSwitchItem>(run, "the team switch page");
            // Single requires exactly one unselected item, which with two teams is the first team.
            ScenarioSwitchItem first = UnityEngine.Object.FindObjectsOfType<ScenarioSwitchItem>().Single(i => !i.selectImage.gameObject.activeSelf);
            Assert.True(first.resetBtn.gameObject.activeSelf);

            GameRun.Tap(first.resetBtn);
            GameRun.Tap(StoryRun.Page<ResetScenarioConfirm>(run, "the reset confirmation").resetScenarioBtn);
            // The reset is complete once every save's m_ending_id is 0. The unselected item is
            // then found again, and its reset button is hidden.
            run.Until(() => PlayerDataGetter.GetPlayerSaveDictionary().Values.All(v => v.m_ending_id == 0), "the reset");
            StoryRun.Page<ScenarioSwitchItem>(run, "the refreshed team list");
            first = UnityEngine.Object.FindObjectsOfType<ScenarioSwitchItem>().Single(i => !i.selectImage.gameObject.activeSelf);
            Assert.False(first.resetBtn.gameObject.activeSelf);

            GameRun.Tap(first.changeBtn);
            GameRun.Tap(StoryRun.Page<ChangeScenarioConfirm>(run, "the switch confirmation").changeScenarioBtn);
            run.Until(() => PlayerDataGetter.GetPlayer().current_player_character_group_id == firstGroup, "the switch");
            CurrentPlayerCharacterGroupProgress progress = PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress();
            // After switching, the first team is current and its reset progress reads no ending,
            // no chapter, and chapter group 801.
            Assert.Equal(new[] { 0, 0, 801 }, new[] { progress.m_ending_id, progress.m_chapter_id, progress.m_chapter_group_id });
            EngineHost.RunFrames(5);
            // Five frames later the item that is now selected hides its change button.
            Assert.False(UnityEngine.Object.FindObjectsOfType<ScenarioSwitchItem>().Single(i => i.selectImage.gameObject.activeSelf).changeBtn.gameObject.activeSelf);
            ViewController.GetInstance().Back();
            // Back leaves the team switch page, and the wait ends once a Menu page is under the
            // page container again.
            run.Until(() => SceneConstant.sceneContainer.pageContainer.FindChild("Menu") != null, "back to the menu");
        }

        [Fact]
        public void A_team_slot_item_and_two_characters_add_a_new_team() => Isolated.Run(typeof(StoryTests), nameof(AddTeam));

        private static void AddTeam()
        {
            // The single team-slot item given in the setup is used from the add slot to make a
            // second save.
            GameRun run = StoryRun.NewPlayer((server, device) => server.GiveItem(12, 6, 0, 1));
            GameRun.Tap(run.ToMenu().scenarioSwitchBtn);
            GameRun.Tap(StoryRun.Page<ScenarioAddItem>(run, "the add-team slot").addScenarioBtn);
            GameRun.Tap(StoryRun.Page<ItemUseCommonDlg>(run, "the team-slot item").useBtn);
            run.Until(() => GameRun.Popup() != null, "the team-slot item used");
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            EngineHost.RunFrames(5);
            // The save dictionary holds two saves after the Yes, and the slot whose add group is
            // showing offers the character choice.
            Assert.Equal(2, PlayerDataGetter.GetPlayerSaveDictionary().Count);
            GameRun.Tap(UnityEngine.Object.FindObjectsOfType<ScenarioAddItem>().Single(i => i.addGroup.activeSelf).chooseCharacterBtn);
            GameRun.Tap(StoryRun.Page<ProloguePage>(run, "the team's prologue").prologue);
            CharacterSelect select = StoryRun.Page<CharacterSelect>(run, "the character select");
            EngineHost.RunFrames(70);
            // Characters 4 and 8 are found by id among the select page's child items and picked
            // one by one.
            foreach (CharacterItem item in select.container.GetComponentsInChildren<CharacterItem>().Where(i => i.character.id == 4 || i.character.id == 8))
            {
                GameRun.Pick(item);
            }
            GameRun.Tap(select.okBtn);
            EngineHost.RunFrames(1);
            // A confirmation popup is answered only if one appears after OK, so the test holds
            // whether or not it shows.
            if (GameRun.Popup() != null)
            {
                GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            }
            run.Until(() => run.Count("POST /api/charactergroup/create") == 1, "the new team");
            run.Until(() => SceneConstant.sceneContainer.pageContainer.FindChild("ScenarioSwitch") != null && GameRun.Find<CharacterSelect>() == null, "back to the team switch page");
            Assert.Equal(2, PlayerDataGetter.GetPlayerCharacterGroupDictionary().Count);
            // Two teams now exist, and the current character list holds only the new team's
            // characters 4 and 8.
            Assert.Equal(new[] { 4, 8 }, PlayerDataGetter.GetPlayerCharacterList().Select(c => c.m_character_id).OrderBy(i => i));
        }
    }
}




