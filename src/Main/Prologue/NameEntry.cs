/*
 * Runs the prologue name entry and the registration steps that follow it. The random-name button
 * fills both fields from player-name master data. Enter checks length and NG words, stores the
 * trimmed names in PlayerSenceData and plays scenario part 2. When part 2 ends, the
 * CharacterSelect page is initialized and its OK callback points here; confirming the pair locks
 * the cancel buttons and plays part 3. The end of part 3 adds an auth component to that page, its
 * result leads to a sign-in component, and a successful sign-in loads the Main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Language;
using Game.Common.Popup;

using Game.Common.Scene;
using Game.Scenario;
using Game.Common.Delegate;
using Game.Common.Sound;
using Game.Common.Assetbundle;
using Game.Common.Api.BusinessEntities;
using Game.Util;
using Game.Common.Factory;
using Game.Tutorial;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Prologue
{
	public class NameEntry : MonoBehaviour
	{
		/// <summary>
		/// 認証ハンドラー
		/// </summary>
		public DelegateConstant.BoolDelegate authComplete;
		/// <summary>
		/// 苗字入力欄
		/// </summary>
		public InputField firstName;
		/// <summary>
		/// 名前入力欄
		/// </summary>
		public InputField lastName;
		/// <summary>
		/// 苗字と名前入力規約数を更新するボタン
		/// </summary>
		public Button SetNameBtn;
		/// <summary>
		/// 入力欄非アクテイブボタン
		/// </summary>
		public GameObject unavailableBtn;
		/// <summary>
		/// 利用するボタン
		/// </summary>
		public Button EnterBtn;
		/// <summary>
		/// 苗字インスペクター
		/// </summary>
		List<string> firstNameList = new List<string>();
		/// <summary>
		/// 名前インスペクター
		/// </summary>
		List<string> LastNameList = new List<string>();
		/// <summary>
		/// 苗字テンプ
		/// </summary>
		string firstNameTemp = string.Empty;
		/// <summary>
		/// 名前テンプ
		/// </summary>
		string lastNameTemp = string.Empty;
		/// <summary>
		/// 初回クリック
		/// </summary>
		bool firstClick = false;
		/// <summary>
		/// 目的の状態
		/// </summary>
		private GameObject targetGame;
		/// <summary>
		/// 値が変わる
		/// </summary>
		private bool isValueChange = false;

		private void Start()
		{
			SoundControll.getInstance().CreateSound("album", AssetBundleName.bgm.ToString());
			// Field changes only record the text and set a flag; Update applies the result.
			firstName.onValueChange.AddListener(FirstValueChangeCheck);
			lastName.onValueChange.AddListener(LastValueChangeCheck);
			SetNameBtn.onClick.AddListener(SetNameBtnOnClickHandler);
			EnterBtn.onClick.AddListener(EnterBtnOnClickHandler);
			NameInit();
		}

		private void OnDestroy()
		{
			firstName.onValueChange.RemoveListener(FirstValueChangeCheck);
			lastName.onValueChange.RemoveListener(LastValueChangeCheck);
			SetNameBtn.onClick.RemoveListener(SetNameBtnOnClickHandler);
			EnterBtn.onClick.RemoveListener(EnterBtnOnClickHandler);
		}
		/// <summary>
		///InputField 値チェック
		/// </summary>
		/// <param name="value"></param>
		public void FirstValueChangeCheck(string value)
		{
			firstNameTemp = value;
			isValueChange = true;
		}
		/// <summary>
		/// InputField 値チェック
		/// </summary>
		/// <param name="value"></param>
		public void LastValueChangeCheck(string value)
		{
			lastNameTemp = value;
			isValueChange = true;
		}

		private void Update()
		{
			if (isValueChange)
			{
				// The blocker stays active unless both fields hold non-whitespace text; a last
				// name of only spaces, for example, keeps it shown.
				if (firstNameTemp.Trim().Length > 0 && lastNameTemp.Trim().Length > 0)
				{
					unavailableBtn.SetActive(false);
				}
				else
				{
					unavailableBtn.SetActive(true);
				}
				// Clearing the flag means the check runs only on frames after a change.
				isValueChange = false;
			}
		}
		/// <summary>
		/// 名前初期設定
		/// </summary>
		void NameInit()
		{
			// Prefills the fields from names saved earlier; an empty or null saved value leaves
			// its field untouched.
			if (!string.IsNullOrEmpty(GlobalData.PlayerSenceData.playerFirstName))
			{
				firstName.text = GlobalData.PlayerSenceData.playerFirstName;
			}
			if (!string.IsNullOrEmpty(GlobalData.PlayerSenceData.playerLastName))
			{
				lastName.text = GlobalData.PlayerSenceData.playerLastName;
			}
		}
		/// <summary>
		/// 名前設定ボタンクリックハンドラー
		/// </summary>
		void SetNameBtnOnClickHandler()
		{
			// The name lists are built from master data on the first click only: type 1 entries go
			// to the first list, type 2 to the second, and other types are skipped.
			if (!firstClick)
			{
				foreach (DictionaryEntry entry in GlobalData.MasterData.playerNameHb)
				{
					MPlayerName playerName = entry.Value as MPlayerName;
					if (playerName.type == 1)
					{
						firstNameList.Add(playerName.name);
					}
					else if (playerName.type == 2)
					{
						LastNameList.Add(playerName.name);
					}
				}
				firstClick = true;
			}
			// Random.Range with int arguments excludes the upper bound, so the index falls between
			// 0 and Count - 1.
			firstName.text = firstNameList[Random.Range(0, firstNameList.Count)];
			lastName.text = LastNameList[Random.Range(0, LastNameList.Count)];
		}
		/// <summary>
		/// 使用するボタンクリックハンドラー
		/// </summary>
		void EnterBtnOnClickHandler()
		{
			// A trimmed name longer than 5 characters in either field, such as 6, is rejected
			// before the NG check.
			if (firstName.text.Trim().Length > 5 || lastName.text.Trim().Length > 5)
			{
				ShowErrorPopup(LanguageJP.NAMEENTRY_NAME_OVERLENGTH_TITLE, LanguageJP.NAMEENTRY_NAME_OVERLENGTH_CONTENT);
				return;
			}

			if (CheckTxtNg())
			{
				ShowErrorPopup(LanguageJP.NG_WORD_ERROR_TITLE, LanguageJP.NG_WORD_ERROR_CONTENT);
				return;
			}
			GlobalData.PlayerSenceData.playerFirstName = firstName.text.Trim();
			GlobalData.PlayerSenceData.playerLastName = lastName.text.Trim();
			// Scenario part 2 plays with CharacterSelect as its entrance, and
			// RegisterStep2PrologueComplete runs when it finishes.
			ScenarioController.GetInstance().PlaySingle(1, "ut_c00_prlg", "2", ScenarioEntrance.CharacterSelect, RegisterStep2PrologueComplete);
		}
		/// <summary>
		/// ステップ２完了
		/// </summary>
		void RegisterStep2PrologueComplete()
		{
			ScenarioController.GetInstance().isShowMenu = true;
			GlobalData.PlayerSenceData.IsFirstSelect = false;
			// The CharacterSelect page is kept in targetGame because the auth and sign-in
			// components are later attached to it.
			GameObject obj = SceneConstant.sceneContainer.pageContainer.transform.Find("CharacterSelect").gameObject;
			targetGame = obj;
			CharacterSelect characterSelectScript = obj.GetComponent<CharacterSelect>();
			// Init uses its default isHistory true, so earlier picks in PlayerSenceData are
			// restored.
			characterSelectScript.Init();
			characterSelectScript.OkBtnHandler = OkBtnClickedHandler;
		}
		/// <summary>
		/// テックスNG
		/// </summary>
		/// <returns></returns>
		private bool CheckTxtNg()
		{
			// The NG check runs on the two trimmed names joined into one string.
			string text = firstName.text.Trim() + lastName.text.Trim();
			return NgWordUtil.IsTextNg(text, GlobalData.MasterData.ngWordClientHb);
		}
		/// <summary>
		/// エラーポップアップウインドウ表示
		/// </summary>
		/// <param name="title"></param>
		/// <param name="errorContent"></param>
		private void ShowErrorPopup(string title, string errorContent)
		{
			string dlgTitle = title;
			string disc = errorContent;

			var confirmObj = PopupDlgController.Popup(dlgTitle, disc, new List<ConfirmButton>(){
					new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null)
				}, false);

			// The popup's close button is enabled as a second way to dismiss the error.
			ConfirmDlg confirmDlg = confirmObj.GetComponent<ConfirmDlg>();
			confirmDlg.CloseBtn.gameObject.SetActive(true);
		}
		/// <summary>
		/// OKボタンクリックハンドラー
		/// </summary>
		/// <param name="characterSelectList"></param>
		/// <param name="container"></param>
		void OkBtnClickedHandler(List<CharacterItem> characterSelectList, GameObject container)
		{
			// Each chosen item's cancel button is disabled so the pair cannot change while part 3
			// plays; items are found by the id-suffixed names that CharacterSelect gives them.
			if (null == characterSelectList) return;
			foreach (var item in characterSelectList)
			{
				CharacterItem characterItem = container.transform.Find("CharacterItem" + item.character.id).GetComponent<CharacterItem>();
				characterItem.cancleBtn.GetComponent<Button>().enabled = false;
			}
			ScenarioController.GetInstance().PlaySingle(1, "ut_c00_prlg", "3", ScenarioEntrance.None, RegisterStep3PrologueComplete);
		}
		/// <summary>
		/// 認証完了ハンドラー
		/// </summary>
		/// <param name="success"></param>
		/// <param name="obj"></param>
		private void AuthFinished(bool success, object obj)
		{
			// Tutorial state is set only on success, but sign-in is attempted either way.
			if (success)
			{
				TutorialController.getInstance().isTutorialUser = true;
				TutorialController.getInstance().currentTutorialValue = TutorialController.getInstance().GetAllTutorialValue();
				Debug.Log("currentTutorialValue : " + TutorialController.getInstance().currentTutorialValue);
				TutorialController.getInstance().currentStep = TutorialStep.Scenario.ToString();
				TutorialController.getInstance().currentMypageStep = "M001";
				TutorialController.getInstance().currentPageNum = "S001";
			}

			SignIn();
		}
		/// <summary>
		/// サインイン
		/// </summary>
		private void SignIn()
		{
			// The sign-in logic is added as a component on the CharacterSelect page and given
			// SignInCompleteHandler as its completion callback.
			BELPlayerSigninLogic playSigninLogic = targetGame.AddComponent<BELPlayerSigninLogic>() as BELPlayerSigninLogic;
			playSigninLogic.functionDel = SignInCompleteHandler;
			playSigninLogic.shortLoading = false;
			playSigninLogic.launch = true;
		}
		/// <summary>
		/// サインイン完了ハンドラー
		/// </summary>
		/// <param name="succeed"></param>
		/// <param name="obj"></param>
		void SignInCompleteHandler(bool succeed, object obj)
		{
			// A failed sign-in does nothing here.
			if (succeed)
			{
				DateTimeUtil.SetTimeDifferenceSeconds();
				SceneConstant.sceneController.Load(SceneEnum.Main);
			}
		}
		/// <summary>
		/// ステップ３完了
		/// </summary>
		void RegisterStep3PrologueComplete()
		{
			// Reactivates the CharacterSelect page and shows the long loading UI before the auth
			// component is attached.
			targetGame.SetActive(true);
			GameObjectFactory.Create("Game/Loading/Prefab/LongLoadingUI", SceneConstant.UIContainer.transform);
			ScenarioController.GetInstance().isShowMenu = true;

			// AuthFinished receives the auth result and moves on to sign-in.
			BELAuthLogic authLogic = targetGame.AddComponent<BELAuthLogic>() as BELAuthLogic;
			authLogic.functionDel = AuthFinished;
			authLogic.shortLoading = false;
			authLogic.launch = true;
		}
	}
}
