using System;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Game.Common.Data;
using Game.Common.Module;
using Game.Common.MyJacketImage;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Live;
using Game.Main.StoryPage;
using Game.Tutorial;
using Game.Util;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The new player's tutorial over the story, the ticket items, the jacket and the live, with its progress saved.</summary>
    public class TutorialTests
    {
        [Fact]
        public void A_new_player_is_led_through_the_story_the_jacket_and_the_live_to_the_tutorial_end() => Isolated.Run(typeof(TutorialTests), nameof(Tutorial));

        private static void Tutorial()
        {
            GameRun run = GameRun.Start();
            // another player, whom the live page lists
            GameRun.Register(run.Server);
            run.SignUp(4, 8);
            TutorialController tutorial = TutorialController.getInstance();
            TutorialMain overlay = Overlay(run);
            SideMenu menu = SceneConstant.sceneContainer.header.sideMenu;
            Press(menu.handcaffs);
            Assert.All(new[] { menu.albumBtn, menu.shopBtn, menu.itemBtn, menu.menuBtn }, b => Assert.False(b.gameObject.activeInHierarchy));
            EngineHost.RunFrames(40);
            Press(menu.handcaffs);

            // the story: My Page's story icon, the ticket page's use button (a tap beside it does
            // nothing), the choice, then the day's five free tickets spent
            Press(Pointed(overlay));
            Press(Overlay(run).btnContainer.GetComponent<Button>());
            overlay = Overlay(run);
            Press(overlay.btnContainer.GetComponent<Button>());
            Assert.Equal(("S006", 0), (TutorialController.currentPageStr, run.Count("POST /api/scenario/start")));
            Press(Pointed(overlay));
            StoryRun.PlayToEnd(run, "ut_c201_001");
            StoryRun.Choose(run, "一緒に歌おう");
            StoryRun.PlayToEnd(run, "ut_c201_002");
            GameRun.Tap(StoryRun.Page<StoryResult>(run, "the chapter's favor result").okButton);
            for (int chapter = 11; chapter <= 14; chapter++)
            {
                Read(run, "ut_c201_0" + chapter);
            }
            // none left: the pages of the ticket items (the five trial tickets), the recover popup,
            // whose cancel is off; the step is saved
            Assert.Equal(5, PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
            foreach (string text in new[] { TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_005, TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_006, TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_007 })
            {
                Assert.Equal(text, Overlay(run).mainText.text);
                Press(Overlay(run).btnContainer.GetComponent<Button>());
            }
            Press(Pointed(Overlay(run)));
            TicketRecoverPopup recover = StoryRun.Page<TicketRecoverPopup>(run, "the recover popup");
            Press(recover.CancelBtn);
            Press(recover.ticketUseBtn);
            run.Until(() => run.Count("POST /api/player/update_tutorial") == 1 && GameRun.Find<TutorialMain>() == null, "the ticket step saved");
            Read(run, "ut_c201_015");
            // the first part's last chapter: its page, then My Page for the jacket
            ScenarioContinuePage last = StoryRun.Page<ScenarioContinuePage>(run, "the first part's last page");
            last.OnPointerClick(null);
            last.OnPointerClick(null);

            // the jacket: My Page's jacket making, the first material of card A's list put on, the
            // pages up to card B's tab, the save, the back button
            Assert.Equal("JacketEdit", tutorial.currentStep);
            Press(Overlay(run).btnContainer.GetComponent<Button>());
            Press(Pointed(Overlay(run)));
            Press(Overlay(run).btnContainer.GetComponent<Button>());
            Press(Pointed(Overlay(run)));
            for (int page = 0; page < 4; page++)
            {
                Press(Overlay(run).btnContainer.GetComponent<Button>());
            }
            Press(Pointed(Overlay(run)));
            run.Until(() => GameRun.Popup() != null, "the save's answer");
            GameRun.TapPopup(GameRun.Popup(), ConfirmButtonType.YesBtn);
            Press(Pointed(Overlay(run)));
            Assert.Equal(new[] { 904, 108 }, PlayerDataGetter.GetPlayerCharacterList().OrderBy(c => c.m_character_id).Select(c => c.body_m_jacket_material_id));

            // the live: My Page's live button, the pages, the first guest, the battle (its close is
            // off), the result's pages to the end
            Assert.Equal("Live", tutorial.currentStep);
            Press(Pointed(Overlay(run)));
            run.Until(() => GameRun.Find<CustomerJacketImage>() != null, "the guests");
            Press(Overlay(run).btnContainer.GetComponent<Button>());
            Press(Overlay(run).btnContainer.GetComponent<Button>());
            Press(Pointed(Overlay(run)));
            LiveVSConfirm confirm = StoryRun.Page<LiveVSConfirm>(run, "the battle's confirmation");
            Press(confirm.closeBtn);
            Press(confirm.startVSBtn);
            for (int page = 0; page < 7; page++)
            {
                Press(Overlay(run).btnContainer.GetComponent<Button>());
            }
            run.Until(() => GameRun.Find<TutorialMain>() == null, "the tutorial's end");
            Assert.False(tutorial.isTutorialUser);
            Assert.Single(EngineHost.Log, l => l == "FoxPlugin: sendLtv 6186");
            Press(menu.handcaffs);
            Assert.All(new[] { menu.albumBtn, menu.shopBtn, menu.itemBtn, menu.menuBtn }, b => Assert.True(b.gameObject.activeInHierarchy));

            // one step saved on the way, the ticket items' bit cleared; the server keeps it (a
            // migration hands it back)
            Assert.Equal(1, run.Count("POST /api/player/update_tutorial"));
            string password = Convert.ToBase64String(Encoding.UTF8.GetBytes("secret1"));
            GameRun.Post(run.Server, "/api/player/updatepw", "{\"password\":\"" + password + "\"}", AppSystemInfo.GetPlayerDeviceId());
            JsonNode migrated = GameRun.Post(run.Server, "/api/player/migration", "{\"migration_code\":" + PlayerDataGetter.GetPlayer().migration_code + ",\"password\":\"" + password + "\"}", null);
            Assert.Equal(0x7f & ~0x04, (int)migrated["API_INFO"]["tutorial_status"]);
        }

        /// <summary>The tutorial's overlay, once it shows.</summary>
        private static TutorialMain Overlay(GameRun run)
        {
            run.Until(() => GameRun.Find<TutorialMain>() != null, "the tutorial's overlay");
            EngineHost.RunFrames(2);
            return GameRun.Find<TutorialMain>();
        }

        /// <summary>The control the overlay points at: the last active one it has put on itself or its tap-anywhere area.</summary>
        private static Button Pointed(TutorialMain overlay)
        {
            return overlay.GetComponentsInChildren<Button>().Last(b => b.transform.parent == overlay.transform || b.transform.parent == overlay.btnContainer.transform);
        }

        /// <summary>A tap as the event system makes it: only on an active, enabled, interactable button.</summary>
        private static void Press(Button button)
        {
            button.OnPointerClick(new PointerEventData(EventSystem.current));
            EngineHost.RunFrames(2);
        }

        /// <summary>The next chapter from the ticket page's use button, a moment after the page shows.</summary>
        private static void Read(GameRun run, string label)
        {
            EngineHost.RunFrames(90);
            Press(StoryRun.UseButton(run));
            StoryRun.PlayToEnd(run, label);
        }
    }
}
