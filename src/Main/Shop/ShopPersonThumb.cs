/*
 * Fills one shop thumbnail for a jacket material and runs its purchase. The buy button opens a
 * ShopPersonBuyConfirm popup, and the confirmed count comes back to BuyClickHandler.
 * BuyClickHandler starts a BELShopBuyItemLogic request, and BuyItemFinish reports the result. The
 * owning ShopJacketDlg's isItemCanBuy flag is shared state: it is cleared while a request is in
 * flight and restored when the request finishes, and clicks are ignored while it is false.
 */
using Game.Common.Api.Model;
using Game.Common.Api.BusinessEntities;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Assetbundle;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Game.Main.Shop
{
	public class ShopPersonThumb : MonoBehaviour
	{
		public Button buyBtn;
		public Image itemImage;
		public Image icon_Detail;
		public Image icon_only;
		public Image unitImage;
		public Text cost;
		public Image unit;
		public Text description;
		public Text effectDescription;
		public Text ptNum;

		private BELJacketBuyInfo jacketInfo;
		private ShopJacketDlg shopJacketDlg;

		private void Start ()
		{
			buyBtn.onClick.AddListener (BuyButtonOnClickHandler);
		}

		/// <summary>
		/// All the display work runs synchronously in the first step, and the final yield only ends
		/// the coroutine a frame later; UpdateItem is the entry point that starts it.
		/// </summary>
		public IEnumerator SetData (ShopJacketDlg shopJacketDlg, BELJacketBuyInfo jacketBuyInfo)
		{
			jacketInfo = jacketBuyInfo;
			this.shopJacketDlg = shopJacketDlg;

			switch (jacketInfo.jacketMaterial.type) {
			case 3:
				SetItemImage (AssetBundleName.make, jacketInfo.jacketMaterial.image_resource_name);
				break;
			case 4:
				SetItemImage (AssetBundleName.face, jacketInfo.jacketMaterial.image_resource_name);
				break;
			case 5:
				SetItemImage (AssetBundleName.body, jacketInfo.jacketMaterial.image_resource_name);
				break;
			case 1:
				SetItemImage (AssetBundleName.logo, jacketInfo.jacketMaterial.image_resource_name);
				break;
			case 2:
				SetItemImage (AssetBundleName.effect, jacketInfo.jacketMaterial.image_resource_name);
				break;
			case 6:
				SetItemImage (AssetBundleName.background, jacketInfo.jacketMaterial.image_resource_name);
				break;
			}

			// These rarity sprite names differ from the ones the confirm popup uses for the same
			// ids.
			string rarityImageName = string.Empty;
			if (jacketInfo.jacketMaterial.m_jacket_material_rarity_id == 1) {
				rarityImageName = "NomalIcon";
			} else if (jacketInfo.jacketMaterial.m_jacket_material_rarity_id == 2) {
				rarityImageName = "RegulrIcon";
			} else if (jacketInfo.jacketMaterial.m_jacket_material_rarity_id == 3) {
				rarityImageName = "SRIcon";
			}	
			icon_Detail.sprite = PrefabImage.Get ("Game/Main/Jacket/Prefab/Image/" + rarityImageName);
			// For a nonzero id the badge names the one character the material is limited to.
			if (jacketInfo.jacketMaterial.only_m_character_id != 0) {
				string icon_onlyName = MasterData.GetMcharacter (jacketInfo.jacketMaterial.only_m_character_id).image_resource_name;
				icon_only.sprite = PrefabImage.Get ("Game/Main/Shop/Prefab/Image/" + icon_onlyName + "_name_only");
				icon_only.gameObject.SetActive (true);
			}
			description.text = jacketInfo.itemShop.name;
			ptNum.text = NumberFormat.NumberThreeSprite (jacketInfo.jacketMaterial.jacket_point);

			if (jacketInfo.itemShop.spend_code == "coin") {
				unitImage.sprite = PrefabImage.Get ("Game/Main/Item/Prefab/Image/shop_icon_coin");
				unit.sprite = PrefabImage.Get ("Game/Main/Shop/Prefab/Image/texticon_coin");
			}
			else{
				unitImage.sprite = PrefabImage.Get ("Game/Main/Item/Prefab/Image/shop_icon_el");
				unit.sprite = PrefabImage.Get ("Game/Main/Shop/Prefab/Image/texticon_el");
			}
			cost.text = NumberFormat.NumberThreeSprite (jacketInfo.itemShop.price);

			yield return 1;
		}

		private void SetItemImage (AssetBundleName type, string sourcName)
		{
			gameObject.AddComponent<AssetBundleSpriteSetter> ().CreateSprite (type.ToString (), sourcName, itemImage);
		}

		/// <summary>
		/// 购入按钮点击事件.
		/// </summary>
		private void BuyButtonOnClickHandler ()
		{
			// Ignored while a purchase started from the dialog is still pending.
			if (!shopJacketDlg.isItemCanBuy) {
				return;
			}
			GameObject shopPersonBuyConfirm = GameObjectFactory.Create ("Game/Main/Shop/Prefab/ShopPersonBuyConfirm", SceneConstant.UIContainer.transform);
			ShopPersonBuyConfirm shopPersonBuyConfirmCon = shopPersonBuyConfirm.GetComponent<ShopPersonBuyConfirm> ();
			shopPersonBuyConfirmCon.SetData (jacketInfo);
			// The callback is only read when the confirm button is pressed, so assigning it after
			// SetData still takes effect.
			shopPersonBuyConfirmCon.buyBtnClickHandler = BuyClickHandler;
		}
		/// <summary>
		/// 购物处理
		/// </summary>
		/// <param name="count">个数</param>
		private void BuyClickHandler (int count)
		{
			// Each purchase adds a new request component to this object; launch is set only after
			// the id, count and callback are filled in.
			BELShopBuyItemLogic contoller = gameObject.AddComponent<BELShopBuyItemLogic> ();
			contoller.itemShopId = jacketInfo.id;
			contoller.buyNum = count;
			contoller.functionDel = BuyItemFinish;
			contoller.launch = true;
			// Cleared here and restored only in BuyItemFinish, so a second purchase cannot start
			// in between.
			shopJacketDlg.isItemCanBuy = false;
		}
		/// <summary>
		/// 购物结束
		/// </summary>
		/// <param name="succeed">成功时，false時</param>
		/// <param name="obj">成功時，response內容</param>
		private void BuyItemFinish (bool succeed, System.Object obj)
		{
			// response is only read on the success path, where the header gets the money and a
			// coin total of paid plus free coin.
			BELResponse response = obj as BELResponse;
			if (succeed) {
				GameObject buySuccessObj = GameObjectFactory.Create ("Game/Main/Shop/Prefab/ShopJacketGachaBuySuccessDlg", SceneConstant.UIContainer.transform);
				ShopJacketGachaBuySuccessDlg buySuccess = buySuccessObj.GetComponent<ShopJacketGachaBuySuccessDlg> ();
				buySuccess.SetJacketData (jacketInfo);
				buySuccess.goToJacketBtn.gameObject.SetActive (true);
				SceneConstant.sceneContainer.header.SetMoneyNum (response.UPDATE_INFO.player.money);
				SceneConstant.sceneContainer.header.SetCoinNum (response.UPDATE_INFO.player.coin + response.UPDATE_INFO.player.free_coin);
			} else {
				string title = LanguageJP.COMMON_ERROR_TITLE;
				string mainText = LanguageJP.SHOP_ITEMBUY_ERROR_MAINTEXT;
				List<ConfirmButton> buttonsList = new List<ConfirmButton> ();
				buttonsList.Add (new ConfirmButton (ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null, true, true));
				PopupDlgController.Popup (title, mainText, buttonsList, false);
			}
			// Restored on success and failure alike, so the shop accepts clicks again.
			shopJacketDlg.isItemCanBuy = true;
		}

		private void OnDestroy ()
		{
			buyBtn.onClick.RemoveListener (BuyButtonOnClickHandler);
		}

		public void UpdateItem (ShopJacketDlg shopJacketDlg, BELJacketBuyInfo jacketBuyInfo)
		{
			StartCoroutine (SetData (shopJacketDlg, jacketBuyInfo));
		}
	}
}
