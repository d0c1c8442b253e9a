/*
 * Shows one item-shop entry and runs its purchase. Tapping buy opens a ShopOtherBuyConfirm dialog,
 * and the quantity it passes back to BuyClickHandler is sent to the server. BuyItemFinish then
 * shows a success or error dialog and updates the header's money and coin counts. SetData must run
 * before a tap, since the handlers read both the entry and the parent ItemBuy.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Gacha;
using Game.Util;
using System;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Game.Common.GlobalData;

namespace Game.Main.Shop {
	public class ItemBuyThumb : MonoBehaviour 
	{
		/// <summary>
		/// アイテムサムネイル.
		/// </summary>
		public Image itemImage;
		/// <summary>
		/// 説明テキスト.
		/// </summary>
		public Text decripteTxt;
		/// <summary>
		/// エフェクトテキスト.
		/// </summary>
		public Text effectText;
		/// <summary>
		/// コストテキスト.
		/// </summary>
		public Text costTxt;
		/// <summary>
		/// 単位画像
		/// </summary>
		public Image unitImage;
		public Image costImage;
		public Button buyBtn;

		private BELShopItemBuyInfo shopItemBuyInfo;
		private ItemBuy itemBuy;

		void Start()
		{
			buyBtn.onClick.AddListener(ItemBuyClickHandler);
		}

		public void SetData(ItemBuy itemBuy, BELShopItemBuyInfo itemBuyInfo){
			this.shopItemBuyInfo = itemBuyInfo;
			this.itemBuy = itemBuy;
			// The thumbnail is loaded by the item's image_resource_name from the item image
			// folder.
			itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + shopItemBuyInfo.item.image_resource_name);
			decripteTxt.text = shopItemBuyInfo.itemShop.name;
			effectText.text = shopItemBuyInfo.itemShop.description;
			// Any spend_code other than "coin" gets the el icons.
			if (shopItemBuyInfo.itemShop.spend_code == "coin" ) {
				costImage.sprite = PrefabImage.Get ("Game/Main/Item/Prefab/Image/shop_icon_coin");
				unitImage.sprite = PrefabImage.Get ("Game/Main/Shop/Prefab/Image/texticon_coin");
			} else {
				costImage.sprite = PrefabImage.Get ("Game/Main/Item/Prefab/Image/shop_icon_el");
				unitImage.sprite = PrefabImage.Get ("Game/Main/Shop/Prefab/Image/texticon_el");
			}
			costTxt.text = NumberFormat.NumberThreeSprite (shopItemBuyInfo.itemShop.price);
		}

		private void ItemBuyClickHandler() {
			// Returns without feedback while another purchase is pending.
			if (!itemBuy.isItemCanBuy) {
				return;
			}
			GameObject go = GameObjectFactory.Create ("Game/Main/Shop/Prefab/ShopOtherBuyConfirm", SceneConstant.UIContainer.transform);
			ShopOtherBuyConfirm script = go.GetComponent<ShopOtherBuyConfirm> ();
			script.SetData(shopItemBuyInfo);
			script.buyBtnClickHandler = BuyClickHandler;
		}

		/// <summary>
		/// Called by the confirm dialog with the chosen quantity. The shared flag is cleared here,
		/// after the request is launched, and only BuyItemFinish sets it back.
		/// </summary>
		private void BuyClickHandler(int count) {
			BELShopBuyItemLogic buyLogic = this.gameObject.AddComponent<BELShopBuyItemLogic> ();
			buyLogic.itemShopId = shopItemBuyInfo.id;
			buyLogic.buyNum = count;
			buyLogic.functionDel = BuyItemFinish;
			buyLogic.launch = true;
			itemBuy.isItemCanBuy = false;
		}

		private void BuyItemFinish(bool succeed, object obj){
			BELResponse response = obj as BELResponse;
			if (succeed) {
				// Gacha tickets get their own success dialog with a go-to-gacha button. If the
				// GachaDetail page is currently open, its ticket count is refreshed.
				if (Convert.ToInt32 (shopItemBuyInfo.item.type) == (int)ItemType.gachaTicket) {
					GameObject go = GameObjectFactory.Create ("Game/Main/Shop/Prefab/ShopJacketGachaBuySuccessDlg", SceneConstant.UIContainer.transform);
					ShopJacketGachaBuySuccessDlg script = go.GetComponent<ShopJacketGachaBuySuccessDlg> ();
					script.goToGachaBtn.gameObject.SetActive (true);
					Transform gachaDetailContainer = SceneConstant.sceneContainer.pageContainer.FindChild ("GachaDetail");
					if (gachaDetailContainer != null) {
						GachaDetail gachaDetailScript = gachaDetailContainer.GetComponent<GachaDetail> ();
						gachaDetailScript.RefreshGachaItemNum ();
					}
				} else {
					GameObject go = GameObjectFactory.Create ("Game/Main/Shop/Prefab/ShopBuySuccessDlg", SceneConstant.UIContainer.transform);
					ShopBuySuccessDlg script = go.GetComponent<ShopBuySuccessDlg> ();
					script.SetData (shopItemBuyInfo);
					SceneConstant.sceneContainer.header.SetMoneyNum (response.UPDATE_INFO.player.money);
                    SceneConstant.sceneContainer.header.SetCoinNum(response.UPDATE_INFO.player.coin + response.UPDATE_INFO.player.free_coin);
				}
                // The header shows paid and free coins as one total; for example, 100 coin plus 20
                // free_coin displays 120.
                SceneConstant.sceneContainer.header.SetMoneyNum(response.UPDATE_INFO.player.money);
                SceneConstant.sceneContainer.header.SetCoinNum(response.UPDATE_INFO.player.coin + response.UPDATE_INFO.player.free_coin);
			} else {
				string title = LanguageJP.COMMON_ERROR_TITLE;
				string content = LanguageJP.SHOP_ITEMBUY_ERROR_MAINTEXT;
				List<ConfirmButton> buttonInfo = new List<ConfirmButton> ();
				buttonInfo.Add (new ConfirmButton (ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
				PopupDlgController.Popup (title,content,buttonInfo,false);
			}
			// Reached on both success and failure, so a failed purchase does not leave the shop
			// locked.
			itemBuy.isItemCanBuy = true;
		}

		void OnDestroy()
		{
			buyBtn.onClick.RemoveListener(ItemBuyClickHandler);
		}

		/// <summary>
		/// Used when the scroll reuses this cell for another entry.
		/// </summary>
		public void UpdateItem(ItemBuy itemBuy, BELShopItemBuyInfo itemBuyInfo){
			SetData (itemBuy, itemBuyInfo);
		}
	}
}
