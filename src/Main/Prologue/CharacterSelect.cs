/*
 * Drives the prologue screen where the player picks two characters. Init builds one CharacterItem
 * per master character under container, pre-marks any earlier picks and routes each item's select
 * and cancel callbacks back to this screen. Selecting opens a detail dialog, and its Yes button
 * commits the pending item to selectedCharacters; cancelling removes the item again by character
 * id. The screen-wide shadow image is shown while fewer than totalCount items are chosen and
 * hidden when the count reaches it. OK confirms the pair in a popup, then passes the list and
 * container to the OkBtnHandler the caller assigned.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.View;
using Game.StartSplash;
using Game.Tutorial;
using Game.Common.Sound;
using Game.Common.Assetbundle;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Common.Scene;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Prologue
{
	/// <summary>
	/// 主人公キャラ自選画面
	/// </summary>
	public class CharacterSelect : MonoBehaviour
	{
		/// <summary>
		/// バック
		/// </summary>
		public GameObject backBtn;
		/// <summary>
		/// キャラOKボタン
		/// </summary>
		public Button okBtn;
		/// <summary>
		/// 選択ボタンのShadow
		/// </summary>
		public Image shadow;
		/// <summary>
		/// 2人のキャラを選択したらShadowが残ります
		/// </summary>
		public GameObject container;
		/// <summary>
		/// キャラ１人選択
		/// </summary>
		private CharacterItem selectedItem;
		/// <summary>
		/// キャラ2人選択
		/// </summary>
		private CharacterItem tempItem;
		/// <summary>
		/// 最新のCharacter
		/// </summary>
		private CharacterItem lastedItem;
		/// <summary>
		/// 選択した２人
		/// </summary>
		List<CharacterItem> selectedCharacters = new List<CharacterItem>();
		/// <summary>
		/// キャラリスト
		/// </summary>
		List<CharacterItem> characterList = new List<CharacterItem>();
		/// <summary>
		/// Wのキャラ
		/// </summary>
		private int totalCount = 2;
		/// <summary>
		/// 戻るボタンの実現
		/// </summary>
		/// <param name="isHistory"></param>
		public void Init(bool isHistory = true)
		{
			// The first-add scenario tutorial appears only on a fresh entry (isHistory false), and
			// only when scenarioIsFirstAdd is set and the current group progress exists with
			// m_ending_id equal to 999999.
			if (!isHistory && TutorialController.getInstance().scenarioIsFirstAdd)
			{
				var progress = PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress();
				if (progress != null && progress.m_ending_id == 999999)
				{
					TutorialController.getInstance().ShowTutorialMain().ShowScenarioFirstAddTutorial();
				}
			}
			var soundCtrl = SoundControll.getInstance();
			soundCtrl.CreateSound("mypage", AssetBundleName.bgm.ToString());
			List<MCharacter> selectedCharacterMasters = new List<MCharacter>();
			// When earlier picks are restored, selectedCharacters points at the same list object
			// held in PlayerSenceData, so later Add and Remove calls also change the global list.
			if (isHistory && GlobalData.PlayerSenceData.registerSelectedCharacters.Count > 0)
			{
				selectedCharacters = GlobalData.PlayerSenceData.registerSelectedCharacters;
				foreach (var item in GlobalData.PlayerSenceData.registerSelectedCharacters)
				{
					selectedCharacterMasters.Add(item.character);
				}
			}
			Hashtable ht = GlobalData.MasterData.characterHb;
			foreach (DictionaryEntry entry in ht)
			{
				MCharacter character = entry.Value as MCharacter;
				// The character id is appended to each item's name, and the lookups by
				// "CharacterItem" plus id in this class and in NameEntry depend on that suffix.
				GameObject go = GameObjectFactory.Create("Game/Prologue/prefab/CharacterItem", container.transform);
				go.name += character.id;
				CharacterItem item = go.GetComponent<CharacterItem>();
				// The second argument tells the item whether it starts as already chosen.
				if (selectedCharacterMasters.Contains(character))
				{
					item.SetData(character, true);
				}
				else
				{
					item.SetData(character, false);
				}
				
				item.CharacterSelectedClick = CharacterSelectedClickHandler;
				item.CharacterCancleClick = CharacterCancleClickHandler;
				characterList.Add(item);
			}
			// Item buttons are switched on one second later by EnableItemBtn.
			EnableCharacterItem();

			// Init hides the shadow if the stored pick is already complete, but a fresh entry then
			// forces it visible again.
			if (GlobalData.PlayerSenceData.registerSelectedCharacters.Count == totalCount)
				shadow.gameObject.SetActive(false);
			if (!isHistory)
				shadow.gameObject.SetActive(true);
		}

		void Start()
		{
			// OK is wired in Start rather than in Init, so it is registered once per component
			// however often Init runs.
			okBtn.onClick.AddListener(OkBtnClickedHandler);
		}

		private void EnableCharacterItem()
		{
			// Invoke finds the method by its name string, so renaming EnableItemBtn would stop the
			// buttons from being enabled.
			Invoke("EnableItemBtn", 1);
		}

		private void EnableItemBtn()
		{
			foreach (var item in characterList)
			{
				item.GetComponent<Button>().enabled = true;
			}
		}

		void OnEnable()
		{
			// Hides the shared header, if one exists, each time this page becomes active.
			if (null != SceneConstant.sceneContainer.header)
			{
				SceneConstant.sceneContainer.header.Hide();
			}
		}
		/// <summary>
		/// 選択ボタンクリック
		/// </summary>
		/// <param name="characterItem"></param>
		public void CharacterSelectedClickHandler(CharacterItem characterItem)
		{
			// Clicks are ignored once totalCount characters are chosen, or when this item is
			// already among them.
			if (selectedCharacters.Count >= totalCount || selectedCharacters.Contains(characterItem)) return;
			// The item is held here until the dialog's Yes button calls CharacterSelectedCallBack;
			// No has no callback, so the pending item simply goes unused.
			tempItem = characterItem;

			//キャラの詳細
			string dlgTitle = LanguageJP.PROFILE;
			string path = "Game/StartSplash/Prefab/ChooseCharacterDetailConfirmDlg";
			var characteDetailConfirmDlg = PopupDlgController.Popup(dlgTitle, path, new List<ConfirmButton>(){
					new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.YES_BTN, CharacterSelectedCallBack),
					new ConfirmButton(ConfirmButtonType.NoBtn,LanguageJP.NO_BTN, null, true, true)
				},true);
			// The dialog content is found by its hierarchy path; if the path is not found, the
			// popup still appears but without the character details.
			Transform content = characteDetailConfirmDlg.transform.FindChild("Container/Content/ChooseCharacterDetailConfirmDlg");
			if (content != null)
			{
				ChooseCharacterDetailConfirmDlg dlg = content.GetComponent<ChooseCharacterDetailConfirmDlg>();
				dlg.SetData(characterItem, false);
			}
		}
		/// <summary>
		/// 選択ボタンクリックコールバック
		/// </summary>
		public void CharacterSelectedCallBack()
		{

			// Commits the pending item: it shows the item's own shadow, disables its select button
			// and adds it to the list.
			selectedItem = tempItem;
			selectedItem.shadow.SetActive(true);
			selectedItem.selectBtn.enabled = false;
			selectedCharacters.Add(selectedItem);
			// For example, the second confirmation brings the count to 2 and hides the screen
			// shadow; the first leaves the count at 1 and keeps the shadow visible.
			if (selectedCharacters.Count == totalCount)
			{
				shadow.gameObject.SetActive(false);
			}
			else
			{
				shadow.gameObject.SetActive(true);
			}

			foreach (var item in selectedCharacters)
			{
				CharacterItem characterItem = container.transform.Find("CharacterItem" + item.character.id).GetComponent<CharacterItem>();
				if (null != characterItem)
				{
					characterItem.shadow.SetActive(false);
					characterItem.shadow.SetActive(true);
				}
			}
		}
		/// <summary>
		/// 選択ボタンキャンセル
		/// </summary>
		/// <param name="characterItem"></param>
		public void CharacterCancleClickHandler(CharacterItem characterItem)
		{
			characterItem.shadow.SetActive(false);
			characterItem.selectBtn.enabled = true;
			CharacterItem tempitem = null;
			// Entries are matched by character id, not by reference; if nothing matches, Remove
			// receives null and the list stays unchanged.
			foreach (var item in selectedCharacters)
			{
				if (item.character.id == characterItem.character.id)
				{
					tempitem = item;
				}
			}
			selectedCharacters.Remove(tempitem);
			// A removal leaves fewer than totalCount items, so the shadow reappears.
			if (selectedCharacters.Count < totalCount)
			{
				shadow.gameObject.SetActive(true);
			}
			else
			{
				shadow.gameObject.SetActive(false);
			}
		}
		public delegate void OkBtnHandlerDelegate(List<CharacterItem> selectedCharactList, GameObject game);
		public OkBtnHandlerDelegate OkBtnHandler;
		public void OkBtnClickedHandler()
		{
			// The selection is saved to PlayerSenceData before the confirmation popup, so it stays
			// saved even if No is pressed.
			SoundControll.getInstance().CreateSound("enter", "sound");
			GlobalData.PlayerSenceData.registerSelectedCharacters = selectedCharacters;
			// Reads the first two chosen items and orders their names by ascending character id;
			// for ids 5 then 3, the name of 3 comes first.
			string name1 = selectedCharacters[0].character.name;
			string name2 = selectedCharacters[1].character.name;
			if (selectedCharacters[0].character.id > selectedCharacters[1].character.id)
			{
				name1 = selectedCharacters[1].character.name;
				name2 = selectedCharacters[0].character.name;
			}
			string desc = string.Format(LanguageJP.CHARACTER_SELECTED_DESC, name1, name2);
			string dlgTitle = LanguageJP.CONFIRM;
            string disc = desc;

            PopupDlgController.Popup(dlgTitle, disc, new List<ConfirmButton>(){
					new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, OkBtnClickedCallBack),
					new ConfirmButton(ConfirmButtonType.NoBtn,LanguageJP.NO_BTN, null, true, true)
				},false);
		}

		private void OkBtnClickedCallBack()
		{
			if (OkBtnHandler != null)
				OkBtnHandler(selectedCharacters, container);
		}
	
		public void Back()
		{
			// Saving the list here lets a later Init(true) restore the current picks.
			GlobalData.PlayerSenceData.registerSelectedCharacters = selectedCharacters;
			ViewController.GetInstance().Back();
		}
	}
}
