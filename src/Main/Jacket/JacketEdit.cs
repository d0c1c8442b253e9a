/*
 * Drives the jacket edit screen for one two-character group. It loads the group and the in-use
 * item serials from BELLocalPlayerData, keeps deep copies as the saved baseline, and shows points,
 * names and a composite jacket image. One page prefab sits under tabContainer at a time: a tab
 * switch destroys it, creates the page named by the button's prefix, and hands it the same group
 * and list objects. Thumbnails report picks through CharacterDecorate, which edits the group,
 * redraws, and compares it with the baseline to update the save and reset buttons. Saving goes
 * through an added BELJacketEditLogic component whose callback renews the baseline and shows a
 * result popup.
 */
using DG.Tweening;
using Game.Common;
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MyJacketImage;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.View;
using Game.Events.Jacket;
using Game.Main.StoryPage;
using Game.Tutorial;
using Game.Util;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Main.Jacket
{
	public class JacketEdit : MonoBehaviour
	{
		/// <summary>
		/// The page prefab instance under tabContainer; Awake creates the CardA page and
		/// SwitchTabHandler replaces it.
		/// </summary>
		private GameObject currentTab;

		/// <summary>
		/// Button name that selects the page, such as "CardA_Btn". InitData sets "CardA_Btn" if it
		/// is empty, and GetCurrentPageScript ignores names it does not list.
		/// </summary>
		public string currentTabName;

		private GameObject jacketImageGameObject;

		private BELPlayerCharacterGroup currentCharacterGroup;

		/// <summary>
		/// Deep copy of the group, taken at load and after each successful save; IsChange compares
		/// it with currentCharacterGroup to detect unsaved edits.
		/// </summary>
		private BELPlayerCharacterGroup originCurrentCharacterGroup;

		private BELPlayerCharacter leftCharacter;

		private BELPlayerCharacter rightCharacter;

		/// <summary>
		/// True while the left card (character A) is edited; CharacterDecorate uses it to choose
		/// which character gets body, face and make items.
		/// </summary>
		public bool isCharaA = true;

		private bool isIndexChange;

		private bool isChange;

		private List<int> jacketInUsingList;

		/// <summary>
		/// Deep copy of the in-use serial list, renewed on a successful save and passed to pages
		/// next to the live list.
		/// </summary>
		private List<int> jacketInUsingOriginList;

		/// <summary>
		/// Set when a save starts from the leave popup, so BackConfirmSuccess leaves the screen
		/// after the success popup.
		/// </summary>
		private bool isBackConfirm;

		public ItemType itemType;

		[HideInInspector]
		public SortType sortType;

		/// <summary>
		/// The item type each card page opens on; the enum's zero value counts as unset and falls
		/// back to ItemType.actor.
		/// </summary>
		public ItemType itemBType;

		public ItemType itemAType;

		public Transform tabContainer;

		public Transform container;

		public Image charaAImg;

		public Image charaBimg;

		public Text charaAPoint;

		public Text charaBPoint;

		public Text totalPoint;

		public Text charaAName;

		public Text charaBName;

		public Button backBtn;

		public Button saveBtn;

		public Button resetBtn;

		private static Dictionary<string, int> kv;

		private void Awake()
		{
			// Created in Awake so a page already exists when Start configures it through
			// GetCurrentPageScript.
			currentTab = GameObjectFactory.Create("Game/Main/Jacket/Prefab/CardA_Page", tabContainer);
		}

		private void Start()
		{
			InitData();
			BtnEventRegister();
		}

		private void InitData()
		{
			// Clears the global event flag, so thumbnails built for this screen run in non-event
			// mode (JacketMakingThumb1 reads the flag in SetData).
			EventInstance.GetInstance().isEvent = false;
			jacketInUsingList = BELLocalPlayerData.GetBELPlayerItemSerialInUsing();
			// Deep copies mean later edits to the live list and group leave the baselines
			// unchanged.
			jacketInUsingOriginList = ReflectUtils.DeepCopyWithReflection(jacketInUsingList);
			currentCharacterGroup = BELLocalPlayerData.currentBELPlayerCharacter;
			originCurrentCharacterGroup = ReflectUtils.DeepCopyWithReflection(currentCharacterGroup);
			leftCharacter = JacketCharacterData.GetPlayerCharacter(currentCharacterGroup, true);
			rightCharacter = JacketCharacterData.GetPlayerCharacter(currentCharacterGroup, false);
			currentTabName = ((!string.IsNullOrEmpty(currentTabName)) ? currentTabName : "CardA_Btn");
			CharacterInfomation();
			GetCurrentPageScript();
			UnityEngine.Debug.Log("itemType:" + itemType);
		}

		private void CharacterInfomation()
		{
			JacketPointCal();
			charaAName.text = leftCharacter.character.name;
			charaBName.text = rightCharacter.character.name;
			charaAImg.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", leftCharacter.character.image_resource_name));
			charaBimg.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", rightCharacter.character.image_resource_name));
			LeftPhoto();
		}

		private void JacketPointCal()
		{
			int characterGroupJacketPoint = BELLocalPlayerData.GetCharacterGroupJacketPoint(currentCharacterGroup);
			int characterJacketPoint = BELLocalPlayerData.GetCharacterJacketPoint(currentCharacterGroup, leftCharacter.character.id);
			int characterJacketPoint2 = BELLocalPlayerData.GetCharacterJacketPoint(currentCharacterGroup, rightCharacter.character.id);
			totalPoint.text = StringUtils.NumberFormat(characterGroupJacketPoint);
			charaAPoint.text = StringUtils.NumberFormat(characterJacketPoint);
			charaBPoint.text = StringUtils.NumberFormat(characterJacketPoint2);
		}

		public void SwitchTabHandler(string tabName)
		{
			// Destroy takes effect at the end of the frame, but currentTab is reassigned right
			// below, so later calls only see the new page.
			UnityEngine.Object.Destroy(currentTab);
			char[] separator = new char[1]
			{
				'_'
			};
			// Example: "Scene_Btn" splits on '_' to "Scene", which loads
			// "Game/Main/Jacket/Prefab/Scene_Page".
			currentTab = GameObjectFactory.Create("Game/Main/Jacket/Prefab/" + tabName.Split(separator)[0] + "_Page", tabContainer);
			currentTabName = tabName;
			GetCurrentPageScript();
		}

		private void BtnEventRegister()
		{
			backBtn.onClick.AddListener(Back);
			saveBtn.onClick.AddListener(SaveJacket);
			resetBtn.onClick.AddListener(ResetJacket);
		}

		/// <summary>
		/// Hides the shared header while this screen is enabled, if there is one.
		/// </summary>
		private void OnEnable()
		{
			if (SceneConstant.sceneContainer.header != null)
			{
				SceneConstant.sceneContainer.header.Hide();
			}
		}

		private void GetCurrentPageScript()
		{
			// Pages are built from the in-use list; without it the current page stays
			// unconfigured.
			if (jacketInUsingList == null)
			{
				return;
			}
			switch (currentTabName)
			{
			case "CardA_Btn":
				isCharaA = true;
				CharacterPage();
				break;
			case "CardB_Btn":
				isCharaA = false;
				CharacterPage();
				break;
			case "Scene_Btn":
				// The Scene tab keeps a scene type chosen earlier and only maps the all type to
				// background; the Logo and Effect tabs force their own types.
				itemType = ((itemType == ItemType.all) ? ItemType.background : itemType);
				ScenePage();
				break;
			case "Logo_Btn":
				itemType = ItemType.logo;
				ScenePage();
				break;
			case "Effect_Btn":
				itemType = ItemType.effect;
				ScenePage();
				break;
			case "Setting_Btn":
				SettingPage();
				break;
			case "Storage_Btn":
				StoragePage();
				break;
			}
		}

		private void LeftPhoto()
		{
			string leftBodyName = JacketCharacterData.GetImageName(leftCharacter.character.id, MasterData.GetMJacketMaterialImage(leftCharacter.bodyJacketMaterial.id));
			string leftFaceName = JacketCharacterData.GetImageName(leftCharacter.character.id, MasterData.GetMJacketMaterialImage(leftCharacter.faceJacketMaterial.id));
			string leftMakeName = JacketCharacterData.GetImageName(leftCharacter.character.id, MasterData.GetMJacketMaterialImage(leftCharacter.makingJacketMaterial.id));
			string rightBodyName = JacketCharacterData.GetImageName(rightCharacter.character.id, MasterData.GetMJacketMaterialImage(rightCharacter.bodyJacketMaterial.id));
			string rightFaceName = JacketCharacterData.GetImageName(rightCharacter.character.id, MasterData.GetMJacketMaterialImage(rightCharacter.faceJacketMaterial.id));
			string rightMakeName = JacketCharacterData.GetImageName(rightCharacter.character.id, MasterData.GetMJacketMaterialImage(rightCharacter.makingJacketMaterial.id));
			// Group-level materials are optional. A missing one gives a null name; otherwise the
			// resource name of its first image entry is used.
			string backgroundName = (currentCharacterGroup.backgroundJacketMaterial != null) ? MasterData.GetMJacketMaterialImage(currentCharacterGroup.backgroundJacketMaterial.id)[0].image_resource_name : null;
			string effectName = (currentCharacterGroup.effectJacketMaterial != null) ? MasterData.GetMJacketMaterialImage(currentCharacterGroup.effectJacketMaterial.id)[0].image_resource_name : null;
			string logoName = (currentCharacterGroup.logoJacketMaterial != null) ? MasterData.GetMJacketMaterialImage(currentCharacterGroup.logoJacketMaterial.id)[0].image_resource_name : null;
			JacketData image_data = new JacketData(leftBodyName, leftFaceName, leftMakeName, rightBodyName, rightFaceName, rightMakeName, backgroundName, effectName, logoName);
			// The composite image is created once under container; later calls redraw the same
			// object in place.
			if (jacketImageGameObject == null)
			{
				jacketImageGameObject = JacketImage.Create(image_data, container, false);
				jacketImageGameObject.transform.localScale = Vector3.one;
			}
			else
			{
				JacketImage.Create(image_data, jacketImageGameObject);
			}
			// The left character is layered on top when its id equals before_m_character_id.
			bool isLeftTop = (JacketCharacterData.GetPlayerCharacter(currentCharacterGroup, true).character.id == currentCharacterGroup.before_m_character_id) ? true : false;
			JacketImage.IndexLayout(isLeftTop, jacketImageGameObject);
		}

		private void CharacterPage()
		{
			CardPage component = currentTab.GetComponent<CardPage>();
			component.isCharaA = isCharaA;
			UnityEngine.Debug.Log("JacketEdit itemType : " + itemType + ", itemAType :" + itemAType + ", itemBType :" + itemBType);
			if (isCharaA)
			{
				// If an earlier tab left itemType at a scene type, the card page keeps its own
				// type instead of taking itemAType or itemBType.
				if (itemType != ItemType.background && itemType != ItemType.logo && itemType != ItemType.effect)
				{
					// Example: itemAType is unset (0), so the page gets ItemType.actor.
					component.itemType = ((itemAType != 0) ? itemAType : ItemType.actor);
				}
			}
			else if (itemType != ItemType.background && itemType != ItemType.logo && itemType != ItemType.effect)
			{
				component.itemType = ((itemBType != 0) ? itemBType : ItemType.actor);
			}
			// Every page gets the same group and list objects, so edits made through one page are
			// visible on the next.
			component.SetData(currentCharacterGroup, jacketInUsingList, jacketInUsingOriginList);
		}

		private void ScenePage()
		{
			ScenePage component = currentTab.GetComponent<ScenePage>();
			component.itemType = itemType;
			component.SetData(currentCharacterGroup, jacketInUsingList, jacketInUsingOriginList);
		}

		private void SettingPage()
		{
			SetPage component = currentTab.GetComponent<SetPage>();
			component.SetData(currentCharacterGroup);
		}

		private void StoragePage()
		{
			StoragePage component = currentTab.GetComponent<StoragePage>();
			component.SetData(currentCharacterGroup, jacketInUsingList, jacketInUsingOriginList);
		}

		/// <summary>
		/// Called by SendMessageUpwards from a clicked JacketMakingThumb1. Body, face and make go
		/// to character A or B according to isCharaA; background, logo and effect go on the group.
		/// A material is assigned only when the thumb's canCancle is set, which the thumb does when
		/// its serial is in the in-use list.
		/// </summary>
		private void CharacterDecorate(JacketMakingThumb1 jacketThumb)
		{
			BELPlayerCharacter bELPlayerCharacter = JacketCharacterData.GetPlayerCharacter(currentCharacterGroup, isCharaA);
			BELPlayerItem pItem = jacketThumb.playerItem;
			switch (jacketThumb.itemType)
			{
			case ItemType.body:
				if (jacketThumb.canCancle)
				{
					bELPlayerCharacter.bodyJacketMaterial = pItem.jacketMaterial;
				}
				break;
			case ItemType.face:
				if (jacketThumb.canCancle)
				{
					bELPlayerCharacter.faceJacketMaterial = pItem.jacketMaterial;
				}
				break;
			case ItemType.make:
				if (jacketThumb.canCancle)
				{
					bELPlayerCharacter.makingJacketMaterial = pItem.jacketMaterial;
				}
				break;
			case ItemType.background:
				if (jacketThumb.canCancle)
				{
					currentCharacterGroup.backgroundJacketMaterial = pItem.jacketMaterial;
				}
				break;
			case ItemType.logo:
				if (jacketThumb.canCancle)
				{
					currentCharacterGroup.logoJacketMaterial = pItem.jacketMaterial;
				}
				break;
			case ItemType.effect:
				if (jacketThumb.canCancle)
				{
					currentCharacterGroup.effectJacketMaterial = pItem.jacketMaterial;
				}
				break;
			}
			// After any pick, the points, the composite image and the save/reset state are
			// recalculated from the edited group.
			JacketPointCal();
			LeftPhoto();
			JacketCharacterData.IsChange(originCurrentCharacterGroup, currentCharacterGroup, saveBtn, resetBtn);
		}

		private void ChangeCharacterIndex()
		{
			// The layout flag is read from the group before before_m_character_id is flipped
			// below.
			isIndexChange = (!JacketCharacterData.IsLeftTop(currentCharacterGroup));
			JacketImage.IndexLayout(isIndexChange, jacketImageGameObject);
			// Toggles before_m_character_id between the left and the right character id.
			if (currentCharacterGroup.before_m_character_id == leftCharacter.character.id)
			{
				currentCharacterGroup.before_m_character_id = rightCharacter.character.id;
			}
			else
			{
				currentCharacterGroup.before_m_character_id = leftCharacter.character.id;
			}
			isChange = JacketCharacterData.IsChange(originCurrentCharacterGroup, currentCharacterGroup, saveBtn, resetBtn);
		}

		private void ChangeCharacterPosition()
		{
			BELPlayerCharacter playerCharacter = JacketCharacterData.GetPlayerCharacter(currentCharacterGroup, true);
			// Swaps sides by making the other entry of playerCharacterList the left id: entry 1 if
			// the first is left, otherwise entry 0. The list needs at least two entries.
			bool flag = JacketCharacterData.FirstCharacterIsLeft(currentCharacterGroup);
			if (flag)
			{
				currentCharacterGroup.left_m_character_id = currentCharacterGroup.playerCharacterList[1].character.id;
			}
			else
			{
				currentCharacterGroup.left_m_character_id = currentCharacterGroup.playerCharacterList[0].character.id;
			}
			// Left and right are resolved again from the new left id, then the names, points and
			// image are refreshed.
			leftCharacter = JacketCharacterData.GetPlayerCharacter(currentCharacterGroup, true);
			rightCharacter = JacketCharacterData.GetPlayerCharacter(currentCharacterGroup, false);
			CharacterInfomation();
			isChange = JacketCharacterData.IsChange(originCurrentCharacterGroup, currentCharacterGroup, saveBtn, resetBtn);
		}

		public void SaveJacket()
		{
			ConfirmJacketEdit();
		}

		private void ResetJacket()
		{
			// InitData then rereads the group and in-use list from BELLocalPlayerData, takes both
			// baselines again and rebuilds the panel and page; the buttons are updated last.
			currentCharacterGroup = originCurrentCharacterGroup;
			InitData();
			GetCurrentPageScript();
			isChange = JacketCharacterData.IsChange(originCurrentCharacterGroup, currentCharacterGroup, saveBtn, resetBtn);
		}

		private void Back()
		{
			// With unsaved changes, a save popup opens whose confirm saves and then leaves;
			// without changes, the view goes straight back.
			isChange = JacketCharacterData.IsChange(originCurrentCharacterGroup, currentCharacterGroup, saveBtn, resetBtn);
			if (isChange)
			{
				GameObject gameObject = GameObjectFactory.Create("Game/Main/Jacket/Prefab/JacketSavePopup", SceneConstant.UIContainer.transform);
				JacketSavePopup component = gameObject.GetComponent<JacketSavePopup>();
				component.ConfirmClicked = BackConfirmCallBack;
			}
			else
			{
				ViewController.GetInstance().Back(null, true);
			}
		}

		private void BackConfirmCallBack()
		{
			isBackConfirm = true;
			ConfirmJacketEdit();
		}

		private void ConfirmJacketEdit()
		{
			// Each save adds a new BELJacketEditLogic to this object and gives it the live group
			// and JacketEditSuccessCallBack as its result callback.
			BELJacketEditLogic bELJacketEditLogic = base.gameObject.AddComponent<BELJacketEditLogic>();
			bELJacketEditLogic.playerCharacterGroup = currentCharacterGroup;
			bELJacketEditLogic.functionDel = JacketEditSuccessCallBack;
			bELJacketEditLogic.launch = true;
		}

		private void JacketEditSuccessCallBack(bool succeed, object obj)
		{
			if (succeed)
			{
				// On success the saved state becomes the new baseline, so the IsChange check below
				// compares equal states and the page is rebuilt with the new origin list.
				originCurrentCharacterGroup = ReflectUtils.DeepCopyWithReflection(currentCharacterGroup);
				jacketInUsingOriginList = ReflectUtils.DeepCopyWithReflection(jacketInUsingList);
				GetCurrentPageScript();
				isChange = JacketCharacterData.IsChange(originCurrentCharacterGroup, currentCharacterGroup, saveBtn, resetBtn);
				string title = LanguageJP.CHARACTER_SAVE_TITLE;
				string content = LanguageJP.SAVE_COMPLETE;
				List<ConfirmButton> list = new List<ConfirmButton>();
				// The OK button runs BackConfirmSuccess, which handles the tutorial step and any
				// pending leave.
				list.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, BackConfirmSuccess, true, true));
				PopupDlgController.Popup(title, content, list, false);
			}
			else
			{
				// On failure the baselines are kept, so the edits still count as unsaved.
				string title2 = LanguageJP.CHARACTER_SAVE_TITLE;
				string content2 = LanguageJP.SAVE_FAILURE;
				List<ConfirmButton> list2 = new List<ConfirmButton>();
				list2.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.CLOSE_BTN, null, true, true));
				PopupDlgController.Popup(title2, content2, list2, false);
			}
		}

		private void BackConfirmSuccess()
		{
			// A tutorial user on the JacketEdit step moves to the next tutorial page.
			if (TutorialController.getInstance().isTutorialUser && TutorialController.getInstance().currentStep == TutorialStep.JacketEdit.ToString())
			{
				TutorialController.getInstance().ShowTutorialMain().JacketPageNext();
			}
			// Leaves only when the save came from the leave popup and nothing is unsaved, then
			// clears the flag.
			if (isBackConfirm && !isChange)
			{
				ViewController.GetInstance().Back(null, true);
				isBackConfirm = false;
			}
		}
	}
}
