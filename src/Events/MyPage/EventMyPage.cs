/*
 * Runs the event home screen. Start first sets the background music, marks the event as active and
 * caches the event record in `events`. It then builds the current event character's jacket under
 * `container` and fills the texts, the AP marker and the scenario buttons. Button listeners are
 * attached only after any pending chapter bonus dialogs have been shown one at a time, because
 * each dialog's close handler opens the next one. Jacket saving runs through a photo popup, a save
 * callback and one of two follow-up dialogs, and handlers destroy the popups through the fields
 * that hold them.
 */
using PlayerSignIn = Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Module;
using Game.Common.MyJacketImage;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Events.Jacket;
using Game.Main.Album;
using Game.Main.Jacket;
using Game.Main.MyPage;
using Game.Main.Present;
using Game.Main.StoryPage;
using Game.Scenario;
using Game.StartSplash;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Events.MyPage
{
    public class EventMyPage : MonoBehaviour
    {
        public Image eventImage;

        public Button backBtn;
        public Button jacketButton;
        public Button cameraButton;
        public Button scenarioButton;
        public Button scenarioClearButton;
        public Button presentButton;
        public Button rankingButton;
        public Button gachaButton;
        public Button eventButton;
        public Button liveButton;

        public Text unitName;
        public Text pointNum;
        public Text totalPointNum;
        public Text eventDate;
        public GameObject container;
        public Button unitNameBtn;

        private int width = 295;
        private int height = 100;

        /// <summary>
        /// Holds the popup created by EventJacketPhoto so that the save, arrange and spread
        /// handlers can destroy it later.
        /// </summary>
        private GameObject JacketSnapShotPopup;
        /// <summary>
        /// Destroyed together with JacketSnapShotPopup by ArrangeCompleteHandler and
        /// SpreadCompletDelegate.
        /// </summary>
        private GameObject JacketSpreadPopup;

        private bool isItemHave;

        /// <summary>
        /// Looked up once in ApInfo and reused by UpdateAP, so UpdateAP depends on InitData having
        /// run first.
        /// </summary>
        private LiveAPPosition liveAppPosition;
        private InformationTask informationTask;

        /// <summary>
        /// Cached in Start before InitData runs; InitData, the web view handlers and
        /// CurrentEventWebView read it.
        /// </summary>
        private MEvents events;
        /// <summary>
        /// Taken from ScenarioData in ShowChapterBonus and consumed from the front by
        /// ChapterBonusItem, one dialog per entry.
        /// </summary>
        private List<EventChapterBonusItem> chapterBonusItemList;

        void Start()
        {
            SoundControll.getInstance().CreateSound("mypage", AssetBundleName.bgm.ToString());
            EventInstance.GetInstance().isEvent = true;
            // InitData reads `events`, so this assignment must stay ahead of the InitData call
            // below.
            events = EventInstance.GetInstance().GetEvent();

            CreateJacket();

            InitData();
        }

        private void ApInfo()
        {
            // Searches this object's children for the AP marker, then starts the AP timer and
            // places the marker at the player's current AP.
            liveAppPosition = GetComponentInChildren<LiveAPPosition>();
            PlayerSignIn.Player player = PlayerDataGetter.GetPlayer();

            LiveAPTimer.GetInstance().Play();
            liveAppPosition.PositionLocation(player.player_login_info.GetAp());
        }

        private void InitData()
        {
            EventInstance.GetInstance().CreateBgSprite(transform);
            // Pairs the event's image resource name with the target Image so the sprite setter
            // added to this object can load it from the newsEvent bundle.
            List<JacketImageData> jList = new List<JacketImageData>
            {
                new JacketImageData(events.image_resource_name, eventImage)
            };
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprites(AssetBundleName.newsEvent.ToString(), jList);

            unitName.text = events.unit_name;
            pointNum.text = EventInstance.GetInstance().GetCurrentEventCharacter().point.ToString();

            // A null ranking record is shown as "0"; otherwise the record's total_point is
            // displayed.
            totalPointNum.text = PlayerDataGetter.GetOneselfEventRankingInfo() == null ? "0" :
                                PlayerDataGetter.GetOneselfEventRankingInfo().total_point.ToString();

            // Joins the formatted start and end dates with "~" into a single range string.
            eventDate.text = Util.DateTimeUtil.GetFormatDate(events.start_at) + "~" + Util.DateTimeUtil.GetFormatDate(events.end_at);
            ApInfo();

            // ShowChapterBonus may delay BtnEventRegister until every bonus dialog is closed, so
            // until then the buttons have no listeners.
            ShowChapterBonus();

            SetScenarioBtn();
        }

        private void SetScenarioBtn()
        {
            // Walks the event character dictionary and stops at the first entry whose is_current
            // is 1. If no entry is current, the last entry enumerated is used. The dictionary is
            // expected to hold at least one entry.
            PlayerSignIn.EventCharacter progressSelected = null;
            Dictionary<int, PlayerSignIn.EventCharacter> list = PlayerDataGetter.GetEventCharacterDictionary();
            foreach (KeyValuePair<int, PlayerSignIn.EventCharacter> keyValuePair in list)
            {
                progressSelected = keyValuePair.Value;
                if (progressSelected.is_current == 1)
                {
                    break;
                }
            }
            // A finished character gets the clear button, which leads to character selection;
            // otherwise the normal scenario button is shown.
            if (progressSelected.has_finished == 1)
            {
                scenarioButton.gameObject.SetActive(false);
                scenarioClearButton.gameObject.SetActive(true);
            }
            else
            {
                scenarioButton.gameObject.SetActive(true);
                scenarioClearButton.gameObject.SetActive(false);
            }
        }

        private void ShowChapterBonus()
        {
            // A non-null list goes through the dialog chain, which ends in BtnEventRegister;
            // without a list the listeners are attached at once.
            if (ScenarioData.chapterBonusItemList != null)
            {
                chapterBonusItemList = ScenarioData.chapterBonusItemList;
                ChapterBonusItem();
            }
            else
            {
                BtnEventRegister();
            }
        }

        private void ChapterBonusItem()
        {
            // Shows the first remaining bonus, sets this same method as the dialog's close handler
            // and removes the shown entry. For example, with two entries: item 0 is shown and one
            // entry is left; on close item 1 is shown and none are left; on the next close the
            // else branch runs.
            if (chapterBonusItemList != null && chapterBonusItemList.Count > 0)
            {
                GameObject go = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/ChapterBonusItemDlg", SceneConstant.UIContainer.transform);
                ChapterBonusItemDlg bonusDlg = go.GetComponent<ChapterBonusItemDlg>();

                bonusDlg.SetEventChapterGet(chapterBonusItemList[0]);
                bonusDlg.closeHandle = ChapterBonusItem;
                chapterBonusItemList.RemoveAt(0);
            }
            else
            {
                // Clearing and nulling the shared list sends later visits to this page straight to
                // BtnEventRegister instead of replaying the bonuses.
                ScenarioData.chapterBonusItemList.Clear();
                ScenarioData.chapterBonusItemList = null;
                BtnEventRegister();
            }
        }

        /// <summary>
        /// Listeners are added, not replaced, so each call adds another handler to every button;
        /// both paths from Start reach it only once.
        /// </summary>
        private void BtnEventRegister()
        {
            liveButton.onClick.AddListener(EventLiveGuestInfo);
            jacketButton.onClick.AddListener(EventJacketEdit);
            cameraButton.onClick.AddListener(EventJacketPhoto);
            unitNameBtn.onClick.AddListener(UnitNameWebView);
            presentButton.onClick.AddListener(PresentWebView);
            rankingButton.onClick.AddListener(RankingButtonClickHandler);
            backBtn.onClick.AddListener(Back);
            scenarioButton.onClick.AddListener(ScenarioBtnClick);
            scenarioClearButton.onClick.AddListener(CharacterSelectInit);
        }

        private void EventJacketEdit()
        {
            StackViewFactory.Create("Game/Events/Jacket/Prefab/EventJacketEdit", SceneConstant.sceneContainer.pageContainer);
        }

        void OnEnable()
        {
            // Runs every time the page is enabled, including before Start on first activation, so
            // the side menu state and header are restored whenever the page is shown again.
            SideMenu.currentSideMenuEnum = SideMenuEnum.EventMyPage;
            SceneConstant.sceneContainer.header.Show();
        }

        void CreateJacket()
        {
            // Builds the jacket for the current event character inside `container`;
            // EventJacketPhoto later clones that container's first child.
            EventCreateJacketManager manager = new EventCreateJacketManager();
            PlayerSignIn.EventCharacter currentCharacter = EventInstance.GetInstance().GetCurrentEventCharacter();
            manager.CreateEventJacket(currentCharacter, false, container.transform);
        }

        /// <summary>
        ///  返回功能
        /// </summary>
        void Back()
        {
            StackViewFactory.Create("Game/Main/MyPage/Prefab/MyPage", SceneConstant.sceneContainer.pageContainer);
        }

        /// <summary>
        /// Repositions the AP marker from the player's latest AP; it needs the LiveAPPosition found
        /// in ApInfo.
        /// </summary>
        public void UpdateAP()
        {
            liveAppPosition.PositionLocation(PlayerDataGetter.GetPlayer().player_login_info.GetAp());
        }

        void EventJacketPhoto()
        {
            // Clones the container's first child so the popup preview can show the jacket
            // background without changing the on-page jacket.
            GameObject go = GameObjectFactory.Instantiate(container.transform.GetChild(0).gameObject);
            EventJacketPhoto eventComponent = go.GetComponent<EventJacketPhoto>();
            eventComponent.ShowJacketBg(true);
            List<ConfirmButton> rightBtns = new List<ConfirmButton>
            {
                new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.SAVE, SnapShotCallBack, false),
                new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, null)
            };
            // Shows the clone offset 25 units down and scaled to 0.9 with Save and No buttons, and
            // stores the popup for later destruction.
            JacketSnapShotPopup = PopupDlgController.Popup(LanguageJP.JACKET_CONFIRM_DLG_TITLE, go, new Vector2(0, -25), new Vector3(0.9f, 0.9f, 0.9f), rightBtns);
        }

        void SnapShotCallBack()
        {
            // Compares saved album jackets against the player's limit. For example, with a limit
            // of 20, 19 saved jackets start the save request, while 20 open the full-package
            // dialog.
            PlayerSignIn.PlayerJacketLimit jacketLimit = PlayerDataGetter.GetPlayerJacketLimit();
            Dictionary<int, PlayerSignIn.PlayerAlbumJacketSave> playerAlbumJacketSaveList = PlayerDataGetter.GetPlayerAlbumJacketSaveDictionary();
            if (playerAlbumJacketSaveList.Count < jacketLimit.jacket_save_limit_num)
            {

                // The save request runs through a logic component added to this object; once it is
                // launched, the result arrives in JacketSnapAddCompleteHandler.
                BELJacketsnapAddLogic belJacketsnapaddLogic = gameObject.AddComponent<BELJacketsnapAddLogic>();
                belJacketsnapaddLogic.functionDel = JacketSnapAddCompleteHandler;
                belJacketsnapaddLogic.launch = true;
            }
            else
            {

                GameObject go = GameObjectFactory.Create("Game/Main/Present/Prefab/PackageFull", SceneConstant.UIContainer.transform);
                PackageFull pf = go.GetComponent<PackageFull>();
                pf.ShowButtonAlbumSpace();
                pf.SetAlbumSpaceData(jacketLimit.jacket_save_limit_num);
                // When the player picks album space in the full-package dialog,
                // ArrangeCompleteHandler opens the album jacket tab.
                pf.setAlbumSpace = ArrangeCompleteHandler;
            }
            // The snapshot popup is destroyed right after either branch starts, not when the save
            // finishes.
            Destroy(JacketSnapShotPopup);
        }

        void JacketSnapAddCompleteHandler(bool success, object obj)
        {
            // Only a successful save shows the completion popup, and its OK button destroys
            // JacketSnapShotPopup; a failed save shows nothing here.
            if (success)
            {
                List<ConfirmButton> rightBtns = new List<ConfirmButton>
                {
                    new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, SaveCompleteHandler)
                };
                GameObject confirmDlg = PopupDlgController.Popup(LanguageJP.JACKET_SAVE_COMPLETE_TITLE
                                                                                    , LanguageJP.SAVE_COMPLETE
                                                                                    , rightBtns
                                                                                    , false);
            }
        }

        void ArrangeCompleteHandler()
        {
            // Opens the album detail page and switches it to the jacket tab through a fixed
            // hierarchy path. The path must match the prefab, because FindChild returns null when
            // nothing matches.
            GameObject go = StackViewFactory.Create("Game/Main/Album/Prefab/AlbumDetail", SceneConstant.sceneContainer.pageContainer).gameObject;
            Transform jacketBtn = go.transform.FindChild("Content/Middle/TitleContainer/TabButtonGroup/Jacket_Btn");
            PlayerSenceData.currentCharacter = null;
            jacketBtn.GetComponent<Toggle>().isOn = true;
            Destroy(JacketSpreadPopup);
            Destroy(JacketSnapShotPopup);
        }

        void SaveCompleteHandler()
        {
            Destroy(JacketSnapShotPopup);
        }

        void SpreadCompleteHandler()
        {
            // Creates the spread popup in close mode, and its completion callback destroys both
            // jacket popups.
            GameObject go = GameObjectFactory.Create("Game/Main/Album/Prefab/Jacket_SpreadPopup", SceneConstant.UIContainer.transform);
            JacketSpreadPopup sd = go.GetComponent<JacketSpreadPopup>();
            sd.isClose = true;
            sd.CompleteHandler = SpreadCompletDelegate;
        }

        void SpreadCompletDelegate()
        {
            Destroy(JacketSpreadPopup);
            Destroy(JacketSnapShotPopup);
        }

        void BuyCompleteHandler() { }

        void UnitNameWebView()
        {
            GameObject webViewObject = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
            WebViewDlg webView = webViewObject.GetComponent<WebViewDlg>();
            // Opens the event's unit page in a web view dialog; PresentWebView does the same with
            // the reward page.
            webView.OpenUrl(events.unit_url, LanguageJP.WEBVIEW_TITLE_EVENT_UNIT);
        }

        void PresentWebView()
        {
            GameObject webViewObject = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
            WebViewDlg webView = webViewObject.GetComponent<WebViewDlg>();
            webView.OpenUrl(events.reward_url, LanguageJP.WEBVIEW_TITLE_EVENT_REWARD);
        }

        void EventLiveGuestInfo()
        {
            // Starts the live guest request through an added logic component, and its reply comes
            // back in EventLiveGuestCallBack.
            BELEventLivePKGuestLogic eventLivePKGuestLogic = gameObject.AddComponent<BELEventLivePKGuestLogic>();
            eventLivePKGuestLogic.functionDel = EventLiveGuestCallBack;
            eventLivePKGuestLogic.launch = true;
        }


        void EventLiveGuestCallBack(bool success, object obj)
        {
            // Checks only the response's event_status: any non-zero value leaves the page as it
            // is, and only 0 opens the event live page. The success flag is not read.
            BELResponse response = obj as BELResponse;
            if (response.API_INFO.event_status != 0)
            {
                return;
            }

            StackViewFactory.Create("Game/Events/Live/Prefab/EventLive", SceneConstant.sceneContainer.pageContainer);
}

        void CurrentEventWebView()
        {
            // Stores the event id under the read key before checking the URL, so the event counts
            // as read even when there is no page to open.
            PlayerPrefs.SetInt("event_my_page_readed", events.id);
            if (string.IsNullOrEmpty(events.start_after_url)) return;
            GameObject webViewObject = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
            WebViewDlg webView = webViewObject.GetComponent<WebViewDlg>();
            webView.OpenUrl(events.start_after_url, LanguageJP.WEBVIEW_TITLE_EVENT);
        }

        void RankingButtonClickHandler()
        {
            StackViewFactory.Create("Game/Events/Ranking/Prefab/EventRanking", SceneConstant.sceneContainer.pageContainer);
        }

        void ScenarioBtnClick()
        {
            // `&&` binds tighter than `||`. The scenario starts when the loader check passes, or
            // when a progress record exists with a non-zero checkpoint. For example, a failed
            // check with checkpoint 0 opens the ticket check page instead.
            if (ScenarioLoaderChecker.GetInstance().CheckEventIfLoad() || PlayerDataGetter.GetCurrentEventCharacterProgress() != null &&
                PlayerDataGetter.GetCurrentEventCharacterProgress().m_check_point_id != 0)
            {
                ScenarioStarter uStarter = new ScenarioStarter();
                uStarter.Start();
            }
            else
            {
                StackViewFactory.Create("Game/Events/StoryPage/Prefab/EventTicketCheck", SceneConstant.sceneContainer.pageContainer);
            }
        }

        void CharacterSelectInit()
        {
            // Reached from the clear button, so a player who finished the current character goes
            // back to choosing a character.
            StackViewFactory.Create("Game/Events/Prologue/EventCharacterSelect", SceneConstant.sceneContainer.pageContainer);
        }
    }
}
