/*
 * Runs the home screen. Start sets shared constants, gives the payment callbacks to the shared
 * PaymentManager, and picks the normal or secret scenario button. It then hooks every navigation
 * button and decides between tutorial steps and the news badge plus login bonus chain. Most
 * buttons push a prefab onto the shared page container, while popups go to the UI container. Login
 * bonus, bonus dialog and informationTask.StartTask are chained through callbacks. The camera flow
 * goes from the save popup to either a server save or an album-full prompt, and the handlers that
 * follow destroy the popup held in JacketSavePopup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.CommonConstants;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Module;
using Game.Common.MyJacketImage;
using Game.Common.Net;
using Game.Common.Payment;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Main.Album;
using Game.Main.Present;
using Game.Manager;
using Game.Scenario;
using Game.Tutorial;
using Game.Util;

namespace Game.Main.MyPage
{
    public class MyPage : MonoBehaviour
    {
        public Button jacketButton;
        public Button cameraButton;

        public Button scenarioButton;
        public Button presentButton;
        public Button intoButton;
        public Button statusButton;
        public Button rankingButton;
        public Button gachaButton;
        public Button eventButton;

        public GameObject presentBadge;
        public GameObject infoBadge;

        public Text messageBox;
        public Text information;
        public Button liveButton;

        public GameObject container;
        /// <summary>
        /// Holds the save confirmation popup created by CameraButtonOnClickHandler, so the later
        /// completion handlers can destroy it.
        /// </summary>
        GameObject JacketSavePopup;
        GameObject JacketSpreadPopup;

        public GameObject jacketImageGameObject;

        int width = 295;
        int height = 100;
        bool isItemHave;
		/// <summary>
		/// Found among the children in Start and reused by UpdateAP to place the AP display.
		/// </summary>
		LiveAPPosition liveAppPosition;
		/// <summary>
		/// Read from this object in Start; it is started once the login bonus chain ends, or at
		/// once when there is no pending bonus.
		/// </summary>
		InformationTask informationTask;
        /// <summary>
        /// Set in Start when the progress ending id is 999999; it makes the news badge and login
        /// bonus wait until both secret tutorials are finished.
        /// </summary>
        bool isSecret;

        /// <summary>
        /// Awake runs before Start, so any long loading overlay left in the shared UI container is
        /// gone before this page sets itself up.
        /// </summary>
        void Awake()
        {
            if (SceneConstant.UIContainer.transform != null && SceneConstant.UIContainer.transform.Find("LongLoadingUI") != null)
            {
                Destroy(SceneConstant.UIContainer.transform.Find("LongLoadingUI").gameObject);
            }
        }

        void Start ()
		{
            // Adds UpdateSystemInfo to the shared coroutine object only when it is missing, so
            // repeat visits keep a single component.
            UpdateSystemInfo u = SceneConstant.coroutine.GetComponent<UpdateSystemInfo>();
            if (u == null)
            {
                SceneConstant.coroutine.AddComponent<UpdateSystemInfo>();
            }

            // The scenario button stays inactive for one second. Invoke finds ScenarioButtonEnable
            // by its string name, so renaming that method breaks the re-enable.
            scenarioButton.enabled = false;
            Invoke("ScenarioButtonEnable", 1f);

            SoundControll.getInstance().CreateSound ("mypage", AssetBundleName.bgm.ToString (), null);

            Events.Jacket.EventInstance.GetInstance().isEvent = false;

            // Fills the shared constants (device id, uuid, versions, charge API, server address)
            // before the payment manager is configured below.
            Configure();
            PaymentCallBackManager paymentCallBackManager = this.gameObject.GetComponent<PaymentCallBackManager>();
            // Reuses a PaymentCallBackManager already on this object or adds one.
            paymentCallBackManager = null == paymentCallBackManager ? this.gameObject.AddComponent<PaymentCallBackManager>() : paymentCallBackManager;

            // The product list is pushed once, and the fetch handler is also passed on so the
            // manager can ask for it again.
            string[] productIDsArray = paymentCallBackManager.FetchProductsIDHandler();
            PaymentManager.GetInstance(null).productsID = productIDsArray;
            // All callbacks are assigned before Init and CheckPendingPayment, so any result those
            // calls report reaches the handlers.
            PaymentManager.GetInstance(null).ChargeCheckErrorCallBack = paymentCallBackManager.ChargeCheckErrorCallBack;
            PaymentManager.GetInstance(null).FetchProductsIDHandler = paymentCallBackManager.FetchProductsIDHandler;
            PaymentManager.GetInstance(null).ChargeResultCallBack = paymentCallBackManager.ChargeResultCallBack;
            PaymentManager.GetInstance(null).Init();
            PaymentManager.GetInstance(null).CheckPendingPayment();
			informationTask = GetComponent<InformationTask> ();

            liveAppPosition = GetComponentInChildren<LiveAPPosition>();
			jacketButton.onClick.AddListener (JacketButtonOnClickHandler);
			cameraButton.onClick.AddListener (CameraButtonOnClickHandler);

			liveButton.onClick.AddListener (LiveButtonOnClickHandler);

            CurrentPlayerCharacterGroupProgress currentPlayerCharacterGroupProgress = PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress();
            // A progress whose m_ending_id is 999999 gets the secret sprite and the secret
            // handler. A null progress, or any other id, takes the normal branch.
            if (currentPlayerCharacterGroupProgress != null && currentPlayerCharacterGroupProgress.m_ending_id == 999999)
            {
                isSecret = true;
                scenarioButton.GetComponent<Image>().sprite = PrefabImage.Get("Game/Main/MyPage/Prefab/Image/btn_read_secret");
                scenarioButton.onClick.AddListener(SecretScenarioOnClickHandler);
                // An unfinished secret tutorial shows its next step. If that tutorial is done but
                // the tip tutorial is not, the step is first set to "SE003" and the next step
                // shown from there.
                if (!TutorialController.getInstance().secretTutorialIsEnd)
                {
                    TutorialController.getInstance().ShowTutorialMain().ShowSecretTutorialNext();
                }
                else if (!TutorialController.getInstance().secretTipTutorialIsEnd)
                {
                    TutorialController.getInstance().ShowTutorialMain().secretTutorialStep = "SE003";
                    TutorialController.getInstance().ShowTutorialMain().ShowSecretTutorialNext();
                }
				// In secret mode the pulse starts only for non-tutorial users who have already
				// finished the secret tutorial.
				if (!TutorialController.getInstance ().isTutorialUser && TutorialController.getInstance ().secretTutorialIsEnd) {
					ScenarioButtonEffect ();
				}
            }
            else
			{
				scenarioButton.GetComponent<Image> ().sprite = PrefabImage.Get ("Game/Main/MyPage/Prefab/Image/btn_read_Scenario");
				scenarioButton.onClick.AddListener (ScenarioButtonOnClickHandler);
				if (!TutorialController.getInstance ().isTutorialUser) {
					ScenarioButtonEffect ();
				}
            }
			presentButton.onClick.AddListener (PresentButtonOnClickHandler);

			intoButton.onClick.AddListener (InfoButtonOnClickHandler);

			statusButton.onClick.AddListener (StatusButtonOnClickHandler);

			rankingButton.onClick.AddListener (RankingButtonOnClickHandler);

			gachaButton.onClick.AddListener (GachaButtonOnCliakHandler);

			eventButton.onClick.AddListener (EventButtonOnCliakHandler);

            Dictionary<int, Information> informationDictionary = PlayerDataGetter.GetInformationDictionary();

            SetMessageBoxCount();
            // Counts information entries whose information_type is 2 or 4.
            int informationNum = 0;
            foreach(KeyValuePair<int, Information> val in informationDictionary)
            {
                if(val.Value.information_type == 2 || val.Value.information_type ==4)
                {
                    informationNum++;
                }
            }

			// isItemHave becomes true if any master item has the type string "10". The loop still
			// walks every entry.
			foreach (System.Collections.DictionaryEntry entry in MasterData.itemHb) {
				MItem item =  entry.Value as MItem;
				if (item.type == "10") {
					isItemHave = true;
				}
			}

            Player player = PlayerDataGetter.GetPlayer();
			// Starts the AP timer, then places the AP display from the AP stored in the player's
			// login info.
			LiveAPTimer.GetInstance ().Play ();
            liveAppPosition.PositionLocation(player.player_login_info.GetAp());

            // Tutorial users get the current tutorial step and a hidden info badge. Others start
            // with it shown, and WebViewInformationNum may hide it below.
            if (TutorialController.getInstance().isTutorialUser)
            {
                ShowTutorialStep();
                infoBadge.SetActive(false);
            }
            else 
            {
                infoBadge.SetActive(true);
            }

            // Only non-tutorial users reach the news badge check and login bonus. In secret mode
            // both secret tutorials must be finished, or both are skipped for this visit.
            if (!TutorialController.getInstance().isTutorialUser)
            {
                if (isSecret)
                {
                    if (TutorialController.getInstance().secretTutorialIsEnd && TutorialController.getInstance().secretTipTutorialIsEnd)
                    {
                        WebViewInformationNum();
                        LoginBonus();
                    }
                }
                else
                {
                    WebViewInformationNum();
                    LoginBonus();
                }
            }
		}

        /// <summary>
        /// Shows the unread count on the present badge; counts of 100 or more display as "99". A
        /// zero count or a tutorial user hides the badge.
        /// </summary>
        public void SetMessageBoxCount()
        {
            int messageBoxCount = PlayerDataGetter.GetMessageBoxCount();
            if (messageBoxCount > 0 && !TutorialController.getInstance().isTutorialUser)
            {
                messageBox.text = messageBoxCount >= 100 ? "99" : messageBoxCount.ToString();
                presentBadge.SetActive(true);
            }
            else
            {
                presentBadge.SetActive(false);
            }
        }

		/// <summary>
		/// This method and ScenarioButtonEffectCom call each other through OnComplete. The button
		/// grows to 1.035 over 1s after a 0.2s delay, then shrinks back to 1 over 0.9s after 0.1s,
		/// giving a 2.2s pulse that repeats.
		/// </summary>
		void ScenarioButtonEffect()
		{
			scenarioButton.transform.DOScale (new Vector3(1.035f, 1.035f, 1.035f), 1.0f).SetDelay(0.2f).OnComplete(ScenarioButtonEffectCom);
		}

		void ScenarioButtonEffectCom()
		{
			scenarioButton.transform.DOScale (new Vector3(1f, 1f, 1f), 0.9f).SetDelay(0.1f).OnComplete(ScenarioButtonEffect);
		}

        /// <summary>
        /// Public refresh that re-reads AP from the stored player and moves the AP display.
        /// </summary>
        public void UpdateAP()
        {
            liveAppPosition.PositionLocation(PlayerDataGetter.GetPlayer().player_login_info.GetAp());
        }

        /// <summary>
        /// With no pending bonus, it goes straight to informationTask. Otherwise the bonus prefab's
        /// OK button opens ShowLoginBonusDlg, whose close starts informationTask. Clearing
        /// login_bonus afterwards means a later Start on the same sign-in data takes the no-bonus
        /// path.
        /// </summary>
        void LoginBonus()
        {
			LoginBonus lb = PlayerData.playerSignInResponseData.apiInfo.login_bonus;
			if (lb == null) {
				informationTask.StartTask();
				return;
			}
			LoginBonusDlgScript.isFirstLogin = true;
			GameObject gameObject = GameObjectFactory.Create ("Game/Main/LoginBonus/Prefab/LoginBonus", SceneConstant.UIContainer.transform);
			Game.Main.Bonus.PlayerLoginBonus loginBonus = gameObject.GetComponent<Game.Main.Bonus.PlayerLoginBonus>();
			loginBonus.SetData (lb);
			loginBonus.okBtnClick = ShowLoginBonusDlg;
			PlayerData.playerSignInResponseData.apiInfo.login_bonus = null;
        }

		/// <summary>
		/// Second step of the bonus chain; closing this dialog starts informationTask.
		/// </summary>
		void ShowLoginBonusDlg()
		{
			GameObject o = GameObjectFactory.Create ("Game/Main/Present/Prefab/LoginBonusDlg", SceneConstant.UIContainer.transform);
			LoginBonusDlgScript script = o.GetComponent<LoginBonusDlgScript>();
			script.ClosePopup = informationTask.StartTask;
		}

        /// <summary>
        /// Runs on every enable, not only the first: it marks the side menu as MyPage and shows the
        /// header.
        /// </summary>
        private void OnEnable()
        {
            SideMenu.currentSideMenuEnum = SideMenuEnum.MyPage;
            SceneConstant.sceneContainer.header.Show();
        }

		private void OnDestroy()
		{
			jacketButton.onClick.RemoveListener (JacketButtonOnClickHandler);
			cameraButton.onClick.RemoveListener (CameraButtonOnClickHandler);

			liveButton.onClick.RemoveListener (LiveButtonOnClickHandler);

			// RemoveAllListeners covers either scenario handler, since Start adds the secret or
			// the normal one.
			scenarioButton.onClick.RemoveAllListeners ();
			presentButton.onClick.RemoveListener (PresentButtonOnClickHandler);

			intoButton.onClick.RemoveListener (InfoButtonOnClickHandler);

			statusButton.onClick.RemoveListener (StatusButtonOnClickHandler);

			rankingButton.onClick.RemoveListener (RankingButtonOnClickHandler);

			gachaButton.onClick.RemoveListener (GachaButtonOnCliakHandler);

			eventButton.onClick.RemoveListener (EventButtonOnCliakHandler);
		}

		void LiveButtonOnClickHandler()
		{
            StackViewFactory.Create("Game/Main/Live/Prefab/Live", SceneConstant.sceneContainer.pageContainer);
		}

		/// <summary>
		/// Adds a guest player list request to this object; GuestPlayerLogicCallBack opens the Live
		/// page when it succeeds.
		/// </summary>
		void LivePKDataInit () {
			BELGuestPlayerListLogic c = this.gameObject.AddComponent<BELGuestPlayerListLogic>();
			c.functionDel = GuestPlayerLogicCallBack;
			c.launch = true;
		}

		/// <summary>
		/// A failed request opens nothing.
		/// </summary>
		void GuestPlayerLogicCallBack (bool success, object obj) {
			if (success) {
				StackViewFactory.Create("Game/Main/Live/Prefab/Live", SceneConstant.sceneContainer.pageContainer);
			}
		}

		void ScenarioButtonOnClickHandler()
		{
            // The scenario starts directly when the loader check passes or the current progress
            // has a non-zero checkpoint. Otherwise the ticket check page opens.
            if (ScenarioLoaderChecker.GetInstance().CheckIfLoad() || (PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress() != null && PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_check_point_id != 0))
			{
                new ScenarioStarter().Start();
			}else {
			 StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck", SceneConstant.sceneContainer.pageContainer);
			}
		}

        void SecretScenarioOnClickHandler()
        {
            StackViewFactory.Create("Game/Main/StoryPage/Prefab/SecretScenario", SceneConstant.sceneContainer.pageContainer);
        }

		void JacketButtonOnClickHandler()
		{
            StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer);
		}

		void PresentButtonOnClickHandler()
		{
            StackViewFactory.Create("Game/Main/Present/Prefab/PresentBoxTemp", SceneConstant.sceneContainer.pageContainer);
		}

		/// <summary>
		/// When the news flag is 1, the latest web view update time is saved, the flag is cleared
		/// and the badge hidden, and only then does the notice web view open.
		/// </summary>
		void InfoButtonOnClickHandler()
		{
			if (PlayerPrefs.GetInt ("is_news_update") == 1) {
				PlayerPrefs.SetInt ("news_update_time",NewsManager.last_web_view_update_time);
				PlayerPrefs.SetInt ("is_news_update",0);
				infoBadge.SetActive (false);
			}

            GameObject gameObject = GameObjectFactory.Create ("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
            WebViewDlg script = gameObject.GetComponent<WebViewDlg>();

			script.OpenUrl ("notice.html",LanguageJP.WEBVIEW_TITLE_NOTICE);
		}

		void EventButtonOnCliakHandler() {
		}

		/// <summary>
		/// The Status page opens only after the fans request answers, so the current month's fan
		/// count can come from that response.
		/// </summary>
		void StatusButtonOnClickHandler()
		{
			/*リクエスト処理*/
			BELStatusGetFansLogic f = this.gameObject.AddComponent<BELStatusGetFansLogic>();
            f.functionDel = GetFansFinished;
			f.launch = true;
		}

		/// <summary>
		/// The response is read only on success, where UPDATE_INFO supplies the month fan number.
		/// Failure opens nothing.
		/// </summary>
		void GetFansFinished(bool succeed, System.Object obj)
		{
			BELResponse b=obj as BELResponse;
			if(succeed){
                GameObject gameObject = StackViewFactory.Create("Game/Main/Status/Prefab/Status", SceneConstant.sceneContainer.pageContainer).gameObject;
                Game.Main.Status.Status s = gameObject.GetComponent<Game.Main.Status.Status>();
                s.SetCurrentMonthFanValue(b.UPDATE_INFO.current_group_ranking_info.month_fan_num);
			}
		}

		void RankingButtonOnClickHandler()
		{
            // Opens the ranking page and sets its data with true.
            GameObject gameObject = StackViewFactory.Create("Game/Main/Ranking/Prefab/Ranking", SceneConstant.sceneContainer.pageContainer).gameObject;
            Game.Main.Ranking.Ranking ranking = gameObject.GetComponent<Game.Main.Ranking.Ranking>();
            ranking.SetData(true);
		}

        void GachaButtonOnCliakHandler()
        {
             StackViewFactory.Create("Game/Main/Gacha/Prefab/GachaTop", SceneConstant.sceneContainer.pageContainer);
        }

		/// <summary>
		/// Clones the first child of jacketImageGameObject, turns on its background, and shows it
		/// in a popup at offset (0,-25) scaled to 0.9. Save goes to SaveConfirmClick; No only
		/// closes the popup.
		/// </summary>
		void CameraButtonOnClickHandler()
		{
			GameObject popupObject = GameObjectFactory.Instantiate (jacketImageGameObject.transform.GetChild(0).gameObject);

			JacketPhoto item = popupObject.GetComponent<JacketPhoto> ();
			item.ShowJacketBg (true);

			List<ConfirmButton> btnTypeList = new List<ConfirmButton>();
			btnTypeList.Add (new ConfirmButton (ConfirmButtonType.YesBtn, LanguageJP.SAVE, SaveConfirmClick, false));
			btnTypeList.Add (new ConfirmButton (ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, null));

			JacketSavePopup = PopupDlgController.Popup (LanguageJP.JACKET_CONFIRM_DLG_TITLE,
				popupObject, new Vector2(0f,-25f), new Vector3 (0.9f, 0.9f, 0.9f), btnTypeList);
		}

		void SaveConfirmClick()
		{
			// Compares saved jackets with the limit. With a limit of 20, 19 saves sends the add
			// request, while 20 opens the album-full prompt, whose album-space button leads to
			// ArrangeCompleteHandler.
			PlayerJacketLimit playerJacketLimit = PlayerDataGetter.GetPlayerJacketLimit();
            Dictionary<int, PlayerAlbumJacketSave> playerAlbumJacketSaveDictionary = PlayerDataGetter.GetPlayerAlbumJacketSaveDictionary();

            if (playerAlbumJacketSaveDictionary.Count < playerJacketLimit.jacket_save_limit_num)
            {
                BELJacketsnapAddLogic b = this.gameObject.AddComponent<BELJacketsnapAddLogic>();
                b.functionDel = JacketsnapAddCompleteHandler;
                b.launch = true;
            }
            else
            {
                GameObject obj = GameObjectFactory.Create("Game/Main/Present/Prefab/PackageFull", SceneConstant.UIContainer.transform);
                obj.GetComponent<Image>().enabled = false;
                Game.Main.Present.PackageFull script = obj.GetComponent<Game.Main.Present.PackageFull>();
                script.ShowButtonAlbumSpace();
                script.SetAlbumSpaceData(playerJacketLimit.jacket_save_limit_num);
                script.setAlbumSpace = ArrangeCompleteHandler;
            }
		}

		/// <summary>
		/// OK on the completion dialog closes the save popup.
		/// </summary>
		void SaveCompleteHandler()
		{
			Destroy (JacketSavePopup);
		}

		/// <summary>
		/// Opens the album detail, clears the current character, switches to the Jacket tab through
		/// its toggle, then destroys both popups.
		/// </summary>
		void ArrangeCompleteHandler()
		{
            GameObject obj = StackViewFactory.Create("Game/Main/Album/Prefab/AlbumDetail", SceneConstant.sceneContainer.pageContainer).gameObject;
			Transform jacketTransform = obj.transform.FindChild ("Content/Middle/TitleContainer/TabButtonGroup/Jacket_Btn");
            PlayerSenceData.currentCharacter = null;
			jacketTransform.GetComponent<Toggle> ().isOn = true;
			Destroy (JacketSpreadPopup);
			Destroy (JacketSavePopup);
		}

		/// <summary>
		/// Opens the spread popup set to close itself; its completion calls SpreadCompletDelegate.
		/// </summary>
		void SpreadCompleteHandler()
		{
            GameObject obj = GameObjectFactory.Create("Game/Main/Album/Prefab/Jacket_SpreadPopup", SceneConstant.UIContainer.transform);
			obj.GetComponent<JacketSpreadPopup> ().isClose = true;
			obj.GetComponent<JacketSpreadPopup> ().CompleteHandler = SpreadCompletDelegate;
		}

		void SpreadCompletDelegate()
		{
			Destroy (JacketSpreadPopup);
			Destroy (JacketSavePopup);
		}

		void BuyCompleteHandler()
		{
		}

		/// <summary>
		/// On success it shows a completion dialog with its background disabled, whose OK destroys
		/// the save popup. Failure shows nothing here.
		/// </summary>
		void JacketsnapAddCompleteHandler(bool success, System.Object obj)
		{
			if(success){
				string titletext = LanguageJP.JACKET_SAVE_COMPLETE_TITLE;
				string descriptiontext = LanguageJP.SAVE_COMPLETE;
                List<ConfirmButton> btnTypeList=new List<ConfirmButton>();
				btnTypeList.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, SaveCompleteHandler));
                GameObject popup = Game.Common.Popup.PopupDlgController.Popup(titletext, descriptiontext, btnTypeList, false);
                popup.GetComponent<ConfirmDlg>().bg.enabled = false;
			}
		}

		/// <summary>
		/// The badge shows only when the stored flag is exactly 1. A missing key reads as 0 through
		/// PlayerPrefs and hides it.
		/// </summary>
		void WebViewInformationNum()
		{
			int num = PlayerPrefs.GetInt ("is_news_update");
			if (num == 1) {
				infoBadge.SetActive (true);
			} else {
				infoBadge.SetActive (false);
			}
		}

        void Configure()
        {
            ConstantsManager.GetInstance().PLAYER_DEVICE_ID_VALUE = AppSystemInfo.GetPlayerDeviceId();
            ConstantsManager.GetInstance().PLAYER_UUID_VALUE = AppSystemInfo.GetPlayerUuid();
            ConstantsManager.GetInstance().CLIENT_VERSION = "1.0.5";
            ConstantsManager.GetInstance().RESOURCE_VERSION = AppSystemInfo.HashCodeForVesionFile;
            ConstantsManager.GetInstance().CHARGE_VERIFY_API = APIs.CHARGE_VERIFY;
            ConstantsManager.GetInstance().SERVER_IP = ServiceConfig.COMMON_SERVER_IP_ADDRESS;
        }

        void CloneHandlerBtn()
        {
        }

		/// <summary>
		/// Tutorial steps "Scenario", "JacketEdit" and "Live" all run the same MypageStep. Any
		/// other step shows nothing on this page.
		/// </summary>
		public void ShowTutorialStep() {
			string currentStep = TutorialController.getInstance().currentStep;

			switch (currentStep)
			{
			case "Scenario":
				TutorialController.getInstance ().ShowTutorialMain ().MypageStep ();
				break;
			case "JacketEdit":
				TutorialController.getInstance ().ShowTutorialMain ().MypageStep ();
				break;
			case "Live":
				TutorialController.getInstance ().ShowTutorialMain ().MypageStep ();
				break;
			default:
				break;
			}
		}

        /// <summary>
        /// Called through Invoke one second after Start.
        /// </summary>
        void ScenarioButtonEnable()
        {
            scenarioButton.enabled = true;
        }
    }
}
