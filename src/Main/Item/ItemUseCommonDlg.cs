/*
 * Dialog for using a chosen quantity of one item. SetData copies the item and its owned count, and
 * SetChangeValue renders a before/after preview for types 8, 10, 11 and 12. For types 8 and 12 it
 * also disables Use when the value is already at its limit. The arrow buttons move ChoiceNum
 * between 1 and the owned count and redraw the preview after each step. Use adds a request logic
 * component to this object with a callback. On success, the callback shows a popup and refreshes
 * whichever open pages display the changed value. The dialog destroys itself afterwards whether or
 * not the request succeeded.
 */
using System.Collections.Generic;
using Game.Common.Popup;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Api.Model;
using Game.Common.Api.BusinessEntities;
using Game.Common.ConstDef;
using Game.Events.Live;
using Game.Main.Live;
using Game.Main.MyPage;
using Game.Common.Scene;
using Game.Main.Album;
using Game.Main.Menu;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Sound;

namespace Game.Main.Item
{
	public class ItemUseCommonDlg : MonoBehaviour
	{
		public Text titleText;
		public Text itemName;
		public Text itemDescription;
		public Image itemImage;
		public Text ownCountValue;
		public Text useCount;
		public Button leftArrow;
		public Button rightArrow;
		public Text valueChangeText;
		public Text confirmText;
		public Button useBtn;
		public GameObject notActive;
		public Button closeBtn;
		private BELPlayerItem playerItem;
		/// <summary>
		/// Quantity to use. It starts at 1, and the arrow handlers keep it between 1 and ownNum.
		/// </summary>
		private int ChoiceNum = 1;
		/// <summary>
		/// Owned count captured in SetData; it is the upper bound for ChoiceNum.
		/// </summary>
		private int ownNum;

		[HideInInspector]
		public bool isShowBlackBg = true;

		void Start()
		{
			leftArrow.onClick.AddListener(LeftArrowOnClick);
			rightArrow.onClick.AddListener(RightArrowOnClick);
			useBtn.onClick.AddListener(UseBtnClickHandler);
			closeBtn.onClick.AddListener(CloseBtnClickHandler);
		}

		/// <summary>
		/// Must run before any button is used, since every handler reads playerItem.
		/// </summary>
		public void SetData(BELPlayerItem playerItem)
		{
			this.playerItem = playerItem;
			this.ownNum = playerItem.num;
			this.itemName.text = playerItem.item.name;
			this.itemDescription.text = playerItem.item.description;
			this.itemImage.sprite = Game.Util.PrefabImage.Get("Game/Main/Item/Prefab/Image/" + playerItem.item.image_resource_name);
			this.ownCountValue.text = this.ownNum.ToString();
			this.useCount.text = ChoiceNum.ToString();
			this.confirmText.text = LanguageJP.ITEM_USE_CONFIRMTEXT;
			SetChangeValue();
		}

		private void SetChangeValue()
		{
			// Types not listed here leave the preview text and the arrows as they were.
			switch (this.playerItem.item_type) {
				case 8:
					int ap = Game.Common.Data.PlayerDataGetter.GetPlayer().player_login_info.GetAp();
					// AP after use is ap + value × 100 × ChoiceNum, capped at 100. For example, ap
					// 40 with value 1 and ChoiceNum 1 gives 140, which is shown as 100.
					this.valueChangeText.text = string.Format(Game.Common.Language.LanguageJP.ITEM_USE_VALUECHANGETEXT_APRECOVERY, 
						ap.ToString(), 
						((ap + this.playerItem.item.value * 100 * ChoiceNum) > 100 ? 100 : (ap + this.playerItem.item.value * 100 * ChoiceNum)).ToString());
					// Use is disabled only when AP is exactly 100.
					if (ap == 100) {
						this.useBtn.enabled = false;
						this.notActive.SetActive(true);
					}
					// With value 1, a single item already adds a full 100 AP, so the quantity
					// arrows are hidden.
					if (playerItem.item.value == 1) {
						SetAddNumBtnActive(false);
					} else {
						SetAddNumBtnActive(true);
					}
					break;
					
				case 10:
					// Shows the save limit before and after adding value × ChoiceNum. For example,
					// limit 20, value 5 and ChoiceNum 2 shows 20 and 30.
					this.valueChangeText.text = string.Format(Game.Common.Language.LanguageJP.ITEM_USE_VALUECHANGETEXT_JACKETSNAP, 
						Game.Common.Data.PlayerDataGetter.GetPlayerJacketLimit().jacket_save_limit_num, 
						Game.Common.Data.PlayerDataGetter.GetPlayerJacketLimit().jacket_save_limit_num + this.playerItem.item.value * ChoiceNum);
					SetAddNumBtnActive(true);
					break;

				case 11:
					this.valueChangeText.text = string.Format(Game.Common.Language.LanguageJP.ITEM_USE_VALUECHANGETEXT_JACKETMATERIAL, 
						Game.Common.Data.PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num.ToString(),
						Game.Common.Data.PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num + this.playerItem.item.value * ChoiceNum);
					SetAddNumBtnActive(true);
					break;

				case 12:
					this.valueChangeText.text = string.Format(Game.Common.Language.LanguageJP.ITEM_USE_VALUECHANGETEXT_CHARACTERGROUPADD,
						Game.Common.Data.PlayerDataGetter.GetPlayerSaveDictionary().Count.ToString(),
						Game.Common.Data.PlayerDataGetter.GetPlayerSaveDictionary().Count + this.playerItem.item.value * ChoiceNum);
					// Use is disabled when the group count equals the maximum. Because the arrows
					// are hidden for this type, ChoiceNum stays 1.
					if (Game.Common.Data.PlayerDataGetter.GetPlayerSaveDictionary().Count == Game.Common.Data.PlayerDataGetter.GetSystemInfo().m_parameter.MAX_CHARACTER_GROUP_NUM) {
						this.useBtn.enabled = false;
						this.notActive.SetActive(true);
					}
					SetAddNumBtnActive(false);
					break;

			}
		}

		/// <summary>
		/// When shown, the left arrow hides at 1 and the right arrow hides at ownNum. For example,
		/// ownNum 1 hides both.
		/// </summary>
		public void SetAddNumBtnActive(bool isShow)
		{
			this.leftArrow.gameObject.SetActive(isShow);
			this.rightArrow.gameObject.SetActive(isShow);
			if (isShow) {
				if (this.ChoiceNum == 1) {
					this.leftArrow.gameObject.SetActive(false);
				} else {
					this.leftArrow.gameObject.SetActive(true);
				}

				if (this.ChoiceNum == this.ownNum) {
					this.rightArrow.gameObject.SetActive(false);
				} else {
					this.rightArrow.gameObject.SetActive(true);
				}

			}
		}

		private void UseBtnClickHandler()
		{
			SoundControll.getInstance().CreateSound("tap", "sound", null);
			switch (this.playerItem.item_type) {
				case 8:
					UseItem_ApRecovery();
					break;

				case 10:
					UseItem_AddSpace();
					break;

				case 11:
					UseItem_AddSpace();
					break;

				case 12:
					UseItem_CharacterGroupAdd();
					break;

			}
			// Disabled right after the request is sent, so another tap cannot send a second
			// request before the callback destroys the dialog.
			this.useBtn.enabled = false;
		}

		private void UseItem_ApRecovery()
		{
			// The request logic lives as a component on this dialog. launch is set only after the
			// id, type, quantity and callback are filled in.
			var useItemLogic = this.gameObject.AddComponent<BELRecoverLogic>();
			useItemLogic.itemId = this.playerItem.item.id;
			useItemLogic.itemType = this.playerItem.item_type;
			useItemLogic.num = ChoiceNum;
			useItemLogic.functionDel = new BELGeneralAPILogic.FunctionDel(APRecoverSuccessHandler);
			useItemLogic.launch = true;
		}

		/// <summary>
		/// Runs when the recovery request finishes. On success it confirms with a popup and
		/// refreshes the item page. It then pushes the new AP to each AP display that currently
		/// exists among MyPage, EventMyPage, Live, EventLive, LiveResult and EventLiveResult.
		/// </summary>
		private void APRecoverSuccessHandler(bool succeed, object obj)
		{
			if (succeed) {
				
				string title = LanguageJP.ITEM_USE_USERSUCCEED_COMMON_TITLE;
				string content = string.Format(LanguageJP.ITEM_USE_USERSUCCEED_COMMON_MAINTEXT, this.playerItem.item.name);
				List<ConfirmButton> buttons = new List<ConfirmButton>()
				{ new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN) };
				PopupDlgController.Popup(title, content, buttons, false);

				// Found by path, so the refresh happens only while the item page is open under
				// UIContainer.
				GameObject itemPage = GameObject.Find("UIContainer/Item");
				if (itemPage != null) {
					itemPage.GetComponent<Item>().RefreshGrid();
				}

				var player = PlayerDataGetter.GetPlayer();
				var myPageContainer = SceneConstant.sceneContainer.pageContainer.FindChild("MyPage");
				if (myPageContainer != null) {
					var myPageApPosition = myPageContainer.GetComponentInChildren<LiveAPPosition>();
					myPageApPosition.PositionLocation(player.player_login_info.GetAp());
				}

				var eventMyPageContainer = SceneConstant.sceneContainer.pageContainer.FindChild("EventMyPage");
				if (eventMyPageContainer != null) {
					var eventMyPageApPosition = eventMyPageContainer.GetComponentInChildren<LiveAPPosition>();
					eventMyPageApPosition.PositionLocation(player.player_login_info.GetAp());
				}

				var liveContainer = SceneConstant.sceneContainer.pageContainer.FindChild("Live");
				if (liveContainer != null) {
					liveContainer.GetComponent<Game.Main.Live.Live>().SetAPValue();
				}

				var eventLiveContainer = SceneConstant.sceneContainer.pageContainer.FindChild("EventLive");
				if (eventLiveContainer != null) {
					eventLiveContainer.GetComponent<EventLive>().SetAPValue();
				}

				var liveResultContainer = SceneConstant.sceneContainer.pageContainer.FindChild("LiveResult");
				if (liveResultContainer != null) {
					liveResultContainer.GetComponent<LiveResult>().SetAPValue();
				}

				var eventLiveResultContainer = SceneConstant.sceneContainer.pageContainer.FindChild("EventLiveResult");
				if (eventLiveResultContainer != null) {
					eventLiveResultContainer.GetComponent<EventLiveResult>().SetAPValue();
				}
			} 
			// Destroying this object also removes the logic component that was added to it.
			Destroy(this.gameObject);
		}

		private void UseItem_AddSpace()
		{
			// Types 10 and 11 share this request; the passed itemType tells them apart.
			var addSpaceLogic = this.gameObject.AddComponent<BELAddSpaceLogic>();
			addSpaceLogic.itemType = this.playerItem.item_type;
			addSpaceLogic.num = ChoiceNum;
			addSpaceLogic.functionDel = new BELGeneralAPILogic.FunctionDel(SuccessHandler);
			addSpaceLogic.launch = true;
		}

		private void UseItem_CharacterGroupAdd()
		{
			var addSpaceLogic = this.gameObject.AddComponent<BELCharacterGroupAddSpace>();
			addSpaceLogic.item_type = this.playerItem.item_type;
			addSpaceLogic.num = ChoiceNum;
			addSpaceLogic.functionDel = new BELGeneralAPILogic.FunctionDel(CharacterGroupAddHandler);
			addSpaceLogic.launch = true;
		}

		/// <summary>
		/// Besides the usual popup and item page refresh, this rebuilds the ScenarioSwitch group
		/// list if that page is open.
		/// </summary>
		private void CharacterGroupAddHandler(bool succeed,object obj)
		{
			if (succeed) {
				string title = LanguageJP.ITEM_USE_USERSUCCEED_COMMON_TITLE;
				string content = string.Format(LanguageJP.ITEM_USE_USERSUCCEED_COMMON_MAINTEXT, this.playerItem.item.name);
				List<ConfirmButton> buttons = new List<ConfirmButton>()
				{ new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN) };
				PopupDlgController.Popup(title, content, buttons, false);
	
				GameObject itemPage = GameObject.Find("UIContainer/Item");
				if (itemPage != null) {
					itemPage.GetComponent<Item>().RefreshGrid();
				}

				var scenarioSwitchContainer = SceneConstant.sceneContainer.pageContainer.FindChild("ScenarioSwitch");
				if (scenarioSwitchContainer != null) {
					var scenarioSwitch = scenarioSwitchContainer.GetComponent<ScenarioSwitch>();
					scenarioSwitch.RefreshGroupListGrid();
				}

			} 
			Destroy(this.gameObject);
		}

		void SuccessHandler(bool succeed, object obj)
		{
			// response is read only on success, to log API_INFO.value.
			BELResponse response = obj as BELResponse;
			if (succeed) {
				string title = LanguageJP.ITEM_USE_USERSUCCEED_COMMON_TITLE;
				string content = string.Format(LanguageJP.ITEM_USE_USERSUCCEED_COMMON_MAINTEXT, this.playerItem.item.name);
				List<ConfirmButton> buttons = new List<ConfirmButton>()
				{ new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN) };
				GameObject confirmDlg = PopupDlgController.Popup(title, content, buttons, false);
				// The popup's background image follows isShowBlackBg.
				confirmDlg.GetComponent<ConfirmDlg>().bg.enabled = this.isShowBlackBg;

				Debug.Log("use succeed...    value = " + response.API_INFO.value);

				GameObject itemPage = GameObject.Find("UIContainer/Item");
				if (itemPage != null) {
					itemPage.GetComponent<Item>().RefreshGrid();
				}

				// Refreshes the jacket page's limit display when the album detail page is open.
				var albumPageCointainer = SceneConstant.sceneContainer.pageContainer.FindChild("AlbumDetail/Content/Middle/TabContainer/Jacket_Page");
				if (albumPageCointainer != null) {
					Debug.Log("use succeed...    value = " + response.API_INFO.value);
					var albumPage = albumPageCointainer.GetComponent<JacketPage>();
					albumPage.RefreshSpanValue();
				}

			} else {
				Debug.Log("use fail...");
			}
			Destroy(this.gameObject);
		}

		private void CloseBtnClickHandler()
		{
			SoundControll.getInstance().CreateSound("cancel", "sound", null);
			Destroy(this.gameObject);
		}

		private void LeftArrowOnClick()
		{
			// The guard keeps ChoiceNum at 1 or more; the left arrow hides once it reaches 1.
			if (ChoiceNum > 1) {
				ChoiceNum -= 1;
				useCount.text = ChoiceNum.ToString();
				SetChangeValue();
				if (ChoiceNum == 1) {
					this.leftArrow.gameObject.SetActive(false);
				}
			}
		}

		private void RightArrowOnClick()
		{
			// For type 7 the count stops at 5, whatever ownNum is.
			if (this.playerItem.item_type == 7 && ChoiceNum >= 5) {
				return;
			}
			// Otherwise the count climbs up to ownNum. For example, with ownNum 3 it goes 1, 2, 3,
			// and then the right arrow hides.
			if (ChoiceNum < ownNum) {
				ChoiceNum += 1;
				useCount.text = ChoiceNum.ToString();
				SetChangeValue();
				if (ChoiceNum == ownNum) {
					this.rightArrow.gameObject.SetActive(false);
				} else {
					this.rightArrow.gameObject.SetActive(true);
				}
			}
		}

		void OnDestroy()
		{
			// Removes the listeners that Start added.
			leftArrow.onClick.RemoveListener(LeftArrowOnClick);
			rightArrow.onClick.RemoveListener(RightArrowOnClick);
			useBtn.onClick.RemoveListener(UseBtnClickHandler);
			closeBtn.onClick.RemoveListener(CloseBtnClickHandler);
		}
	}
}
