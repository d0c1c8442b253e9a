/*
 * Runs the start screen. Display hides the logo and shows text and shadow, and four seconds later
 * brings up the start top, background sound and button listeners. On the first launch, as recorded
 * in PlayerPrefs, Start plays the intro movie; on later launches it raises voidDelegate directly.
 * The takeover button opens a popup whose confirm step validates the input, launches a device
 * migration request and restarts the game on success.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Scene;
using Game.Common.Popup;
using Game.Common.Sound;
using Game.Common.Api.BusinessEntities;
using System.Collections.Generic;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Main.Menu;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Net;

namespace Game.StartSplash
{
	public class StartBumper : MonoBehaviour
	{
		public Image logo;
		public GameObject text;
		public GameObject startTop;
		public Button startButton;
		public GameObject shadow;
		public Button dataTakeoverBtn;
		public Button playVideo;
		public Image titleLogo;
		public Image tapstartImage;
		/// <summary>
		/// Raised to leave the start screen and called without a null check, so a subscriber must
		/// be attached before Start is pressed or the intro movie ends.
		/// </summary>
		public event DelegateConstant.VoidDelegate voidDelegate;

		public StartBumper ()
		{
		}

		MedaiPlayerSampleGUI medaiPlayerSampleGUI;
		ChangeDeviceMigrate changeDeviceMigrate;
		public void Display ()
		{
			float delay = 0f;
			Invoke ("DisplayPrompt", delay);
		}

		void DisplayPrompt ()
		{
            this.logo.enabled = false;
            this.text.SetActive(true);
            this.shadow.SetActive(true);
			Invoke ("DisplayStartup", 4f);
		}

		// Use this for initialization
		void DisplayStartup ()
		{
			SoundPlayer.GetInstance ().PlayBg ();
			SoundPlayer.GetInstance ().Play ();
			this.text.gameObject.SetActive (false);
			this.shadow.SetActive (false);
			this.startTop.SetActive (true);
			StartTop t = startTop.GetComponent<StartTop> ();
			StartCoroutine(t.ShowImage ());
			// Listeners are attached only here, so the buttons respond only after the four-second
			// delay set in DisplayPrompt.
			this.startButton.onClick.AddListener (StartButtonOnClickHandler);
			dataTakeoverBtn.onClick.AddListener (DataTakeoverBtnClickHandler);
			playVideo.onClick.AddListener (() => PlayerVideoClickHandler ());
		}



		private void StartButtonOnClickHandler ()
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			string cg_key = PlayerPrefs.GetString ("cg_key");
			// An empty cg_key marks the first start: the key is saved and the movie plays with a
			// skip callback that later raises voidDelegate. On later launches, a tap goes straight
			// to voidDelegate.
			if (string.IsNullOrEmpty (cg_key)) {
				PlayerPrefs.SetString ("cg_key", "saved");
				PlayerVideoClickHandler (true);
			} else {
				voidDelegate ();
			}
			// Disabling the button stops a second tap from replaying the movie or raising
			// voidDelegate again.
			this.startButton.enabled = false;

		}

		/// <summary>
		/// Datas the takeover button click handler.
		/// </summary>
		private void DataTakeoverBtnClickHandler ()
		{
			string TITLE = LanguageJP.MENU_CHANGE_DEVICE_CONFIRM_TITLE;
			string PREFAB_NAME = "Game/Main/Menu/Prefab/ChangeDeviceMigrate";
			GameObject go;
			List<ConfirmButton> buttons = new List<ConfirmButton> ();
			buttons.Add (new ConfirmButton (
                Game.Common.Popup.ConfirmButtonType.YesBtn,
				LanguageJP.MENU_CHANGE_DEVICE_POP_BTN21,
                DataTakeoverConfirm,
				true, true));
			buttons.Add (new ConfirmButton (
                Game.Common.Popup.ConfirmButtonType.NoBtn,
                LanguageJP.NO_BTN,
                null, true, true));
			go = PopupDlgController.Popup (TITLE, PREFAB_NAME, buttons, true);
			// Kept so that DataTakeoverConfirm can read the code and password typed into this
			// popup.
			changeDeviceMigrate = go.GetComponentInChildren<ChangeDeviceMigrate> ();
		}

        private void DataTakeoverConfirm()
        {
			// The popup's yes button is found by its scene path and disabled so that repeated taps
			// do not start more requests.
			GameObject g = GameObject.Find ("UIContainer/ConfirmDlg/Container/Bottom/YesBtn");
			g.GetComponent<Button> ().enabled = false;

			bool inputValid = changeDeviceMigrate.InputValid ();
			if(! inputValid){
				Debug.Log("input not valid");
				string TITLE = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_FAILURE_TITLE;
				string MESSAGE = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_FAILURE_CONTENT;
				List<ConfirmButton> buttons;
				buttons = new List<ConfirmButton>();
				buttons.Add(new ConfirmButton(
                    Game.Common.Popup.ConfirmButtonType.YesBtn,
					Game.Common.Language.LanguageJP.OK_BTN, 
					null, 
					true, true));
				PopupDlgController.Popup(TITLE, MESSAGE, buttons, false);
				return;
			}
			// The request fields are filled in before launch is set to true, and MigrateCallBack
			// receives the outcome; int.Parse throws on non-numeric code text.
			BELDeviceMigrationLogic el = gameObject.AddComponent<BELDeviceMigrationLogic>();
			el.migration_code = int.Parse(changeDeviceMigrate.GetMigrateCode());
			el.password = changeDeviceMigrate.GetPasswd();
			el.functionDel = new BELGeneralAPILogic.FunctionDel(MigrateCallBack);
			el.launch = true;
        }

		void MigrateCallBack(bool success, object obj)
		{
			if(success){
				string TITLE = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_SUCCESS_TITLE;
				string MESSAGE = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_SUCCESS_CONTENT;
				List<ConfirmButton> buttons;
				buttons = new List<ConfirmButton>();
				buttons.Add(new ConfirmButton(
                    Game.Common.Popup.ConfirmButtonType.YesBtn, 
					LanguageJP.OK_BTN, 
					RestartApplication,
					true, true));
				// On success, OK restarts the game through RestartApplication; a failure shows the
				// same message as invalid input, with no follow-up action.
				PopupDlgController.Popup(TITLE, MESSAGE, buttons, false);
			} else {
				string TITLE = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_FAILURE_TITLE;
				string MESSAGE = LanguageJP.MENU_CHANGE_DEVICE_MIGRATE_FAILURE_CONTENT;
				List<ConfirmButton> buttons;
				buttons = new List<ConfirmButton>();
				buttons.Add(new ConfirmButton(
                        Game.Common.Popup.ConfirmButtonType.YesBtn, 
                        LanguageJP.OK_BTN, 
                        null,
                        true, true));
				PopupDlgController.Popup(TITLE, MESSAGE, buttons, false);
			}
		}

		void RestartApplication()
		{
			SceneConstant.gameStartup.Restart();
		}



		/// <summary>
		/// hasListener is true only on the first-start path, where the movie's skip callback leads
		/// to OnEndHandler; the replay button plays the movie without raising voidDelegate.
		/// </summary>
		private void PlayerVideoClickHandler (bool hasListener = false)
		{
			SoundPlayer.GetInstance ().ClearSound ();
			GameObject go = GameObjectFactory.Instantiate ("Game/Common/Prefab/Movie", null);
			if (hasListener) {
				medaiPlayerSampleGUI = go.GetComponent<MedaiPlayerSampleGUI> ();
				medaiPlayerSampleGUI.skip = OnEndHandler;
			}
		}

		private void OnEndHandler ()
		{
			// Restores the background sound cleared when the movie started, detaches the handler,
			// then leaves through voidDelegate.
			SoundPlayer.GetInstance ().PlayBg ();
			medaiPlayerSampleGUI.skip = null;
			voidDelegate ();
		}

		void OnDestroy ()
		{
			// Destroys only the logo's Image component, but the whole text, start top and shadow
			// objects.
			Destroy (this.logo);
			Destroy (this.text);
			Destroy (this.startTop);
			Destroy (this.shadow);
		}
	}

}
