/*
 * Shows a purchase confirmation popup for one jacket material. SetData fills the picture, the
 * rarity and character badges, the currency icons and the running cost. The quantity buttons and
 * ShowBuyBtn keep the total and the buy button's enabled state in step with the player's balance.
 * Awake caches the player and package figures that the cost check and the space check read, so
 * SetData has to run after Awake. Confirming either shows the package-full notice or hands the
 * chosen count to buyBtnClickHandler, and try-on passes the same data to a TryOnDlg; every exit
 * destroys the popup.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Language;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Common.Assetbundle;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Common.ConstDef;
using Game.Util;
using Game.Common.Module;
using Game.Main.Jacket;
using Game.Common.Api.BusinessEntities;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Shop
{
	public class ShopPersonBuyConfirm : MonoBehaviour
	{
		public Button buyConfirmBtn;
		public Button tryOnBtn;
		public Button closeBtn;
		public GameObject notActive;
		public Button minusNum;
		public Button addNum;
		public Image itemImage;
		public Text itemTitle;
		public Text ptValue;
		public Image iconDetail;
		public Image onlySuit;
		public Text buyItemNum;
		public Text cost;
		public Image unit;
		public Image unitImage;
		public Text confirmDescription;

		/// <summary>
		/// Set by SetData and read afterwards by the buy, try-on and cost handlers, which
		/// dereference it without a null check.
		/// </summary>
		private BELJacketBuyInfo jacketBuyInfo;
		/// <summary>
		/// Starts at 1, and MinusNumBtnOnClickHandler never takes it below 1; it multiplies both
		/// the cost shown and the space checked.
		/// </summary>
		private int buyCount = 1;
		private int oneItemPrice;
		private Player player;
		/// <summary>
		/// Package usage and limit are read once in Awake, so the space check uses the figures from
		/// when the popup was created, while ShowFullPackage reads fresh ones.
		/// </summary>
		private int packageSpace;
		private int packageLimitSpace;
		public BuyBtnClickDeleage buyBtnClickHandler;
		/// <summary>
		/// Mirrors whether the player can afford the current total; ShowBuyBtn sets it and the
		/// try-on dialog receives it.
		/// </summary>
		private bool isBuyBtnCanClick = true;

		private void Awake ()
		{
			player = PlayerDataGetter.GetPlayer ();
			packageSpace = BELLocalPlayerData.GetPackageSpace ();
			packageLimitSpace = PlayerDataGetter.GetPlayerJacketLimit ().jacket_material_limit_num;
		}

		private void Start ()
		{
			buyConfirmBtn.onClick.AddListener (BuyButtonOnClickHandler);
			tryOnBtn.onClick.AddListener (TryOnButtonOnClickHandler);
			closeBtn.onClick.AddListener (CloseButtonOnClickHandler);
			minusNum.onClick.AddListener (MinusNumBtnOnClickHandler);
			addNum.onClick.AddListener (AddNumBtnOnClickHandler);
			minusNum.gameObject.SetActive (false);
			addNum.gameObject.SetActive (false);
		}

		public void SetData (BELJacketBuyInfo jacketInfo)
		{
			jacketBuyInfo = jacketInfo;
			// Material type codes 1 to 6 pick the asset bundle the picture loads from; any other
			// code leaves itemImage untouched.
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

			itemTitle.text = jacketBuyInfo.itemShop.name;
			ptValue.text = NumberFormat.NumberThreeSprite (jacketBuyInfo.jacketMaterial.jacket_point);
			string rarityImageName = string.Empty;
			if (jacketBuyInfo.jacketMaterial.m_jacket_material_rarity_id == 1) {
				rarityImageName = "icon_Detail_N";
			} else if (jacketBuyInfo.jacketMaterial.m_jacket_material_rarity_id == 2) {
				rarityImageName = "icon_Detail_R";
			} else if (jacketBuyInfo.jacketMaterial.m_jacket_material_rarity_id == 3) {
				rarityImageName = "icon_Detail_SR";
			}	
	
			iconDetail.sprite = PrefabImage.Get ("Game/Main/Jacket/Prefab/Image/" + rarityImageName);
			// A nonzero id restricts the material to one character, whose image name prefixes the
			// badge sprite; for 0 the badge keeps its prefab state.
			if (jacketBuyInfo.jacketMaterial.only_m_character_id != 0) {
				string icon_onlyName = MasterData.GetMcharacter (jacketBuyInfo.jacketMaterial.only_m_character_id).image_resource_name;
				onlySuit.sprite = PrefabImage.Get ("Game/Main/Shop/Prefab/Image/" + icon_onlyName + "_name_only");
				onlySuit.gameObject.SetActive (true);
			}
			buyItemNum.text = buyCount.ToString ();
			// The unit price is stored before ShowBuyBtn runs because ShowBuyBtn multiplies it by
			// buyCount.
			oneItemPrice = jacketBuyInfo.itemShop.price;

			if (jacketBuyInfo.itemShop.spend_code == "coin") {
				unitImage.sprite = PrefabImage.Get ("Game/Main/Item/Prefab/Image/shop_icon_coin");
				unit.sprite = PrefabImage.Get ("Game/Main/Shop/Prefab/Image/texticon_coin");
			}
			else{
				unitImage.sprite =PrefabImage.Get ("Game/Main/Item/Prefab/Image/shop_icon_el");
				unit.sprite = PrefabImage.Get ("Game/Main/Shop/Prefab/Image/texticon_el");
			}
			ShowBuyBtn ();
		}

		private void SetItemImage (AssetBundleName type, string sourcName)
		{
			// Each call attaches a new AssetBundleSpriteSetter that loads the named sprite from
			// the bundle into itemImage.
			gameObject.AddComponent<AssetBundleSpriteSetter> ().CreateSprite (type.ToString (), sourcName, itemImage);
		}

		/// <summary>
		/// 购入按钮点击事件.
		/// </summary>
		private void BuyButtonOnClickHandler ()
		{
			//声音输出
			SoundControll.getInstance ().CreateSound ("tap", "sound", null);
			// Blocks the purchase when the package is already at its limit or the added space
			// would pass it. With packageSpace 48, a limit of 50, an item taking 1 space and a
			// count of 3, the total is 51, which is over 50, so the full-package notice shows
			// instead.
			if (packageSpace == packageLimitSpace || packageSpace + (jacketBuyInfo.jacketMaterial.space * buyCount) > packageLimitSpace) {
				ShowFullPackage ();
				Destroy (gameObject);
				return;
			}
			// The count reaches the listener before the popup is destroyed; with no listener the
			// popup just closes.
			if (buyBtnClickHandler != null) {
				buyBtnClickHandler (buyCount);
			}
			
			Destroy (gameObject);
		}

		/// <summary>
		/// 显示背包满了的提示
		/// </summary>
		private void ShowFullPackage ()
		{	
			GameObject packageFull = GameObjectFactory.Create ("Game/Main/Present/Prefab/PackageFull", SceneConstant.UIContainer.transform);
			Present.PackageFull packageFullCom = packageFull.GetComponent<Present.PackageFull> ();
            packageFullCom.ShowButton();
			packageFullCom.SetData (BELLocalPlayerData.GetPackageSpace (), PlayerDataGetter.GetPlayerJacketLimit ().jacket_material_limit_num, true);
		}

		/// <summary>
		/// 试着穿按钮点击事件.
		/// </summary>
		private void TryOnButtonOnClickHandler ()
		{
			//声音输出
			SoundControll.getInstance ().CreateSound ("tap", "sound", null);
			GameObject tryOnDlg = GameObjectFactory.Create ("Game/Main/Shop/Prefab/TryOnDlg", SceneConstant.UIContainer.transform);
			TryOnDlg tryOnDlgCon = tryOnDlg.GetComponent<TryOnDlg> ();
			// The try-on dialog takes the current count and affordability, so what the user picked
			// here carries over.
			tryOnDlgCon.SetData (jacketBuyInfo, buyCount, isBuyBtnCanClick);
			Destroy (gameObject);
		}
		/// <summary>
		/// 数量减少.
		/// </summary>
		private void MinusNumBtnOnClickHandler ()
		{
			if (buyCount > 1) {
				buyCount -= 1;
				buyItemNum.text = buyCount.ToString ();
				ShowBuyBtn ();
				// The minus button hides once the count returns to 1, since the count cannot go
				// lower.
				if (buyCount == 1) {
					minusNum.gameObject.SetActive (false);
				}
			}
		}
		/// <summary>
		/// 数量添加.
		/// </summary>
		private void AddNumBtnOnClickHandler ()
		{
			buyCount += 1;
			buyItemNum.text = buyCount.ToString ();
			ShowBuyBtn ();
			minusNum.gameObject.SetActive (true);
		}
		/// <summary>
		/// 关闭窗口.
		/// </summary>
		private void CloseButtonOnClickHandler ()
		{
			Destroy (gameObject);
		}
		private void ShowBuyBtn ()
		{
			// Coin items are paid from free and paid coin together, and other items from money.
			// For a price of 300 and a count of 2 the total is 600; a player with 400 coin and 100
			// free coin has 500, so the button is disabled and the notActive overlay shows.
			if (jacketBuyInfo.itemShop.spend_code == "coin") {
				if ((player.free_coin + player.coin) < oneItemPrice * buyCount) {
					buyConfirmBtn.GetComponent<Button> ().enabled = false;
					isBuyBtnCanClick = false;
					notActive.SetActive (true);
				} else {
					buyConfirmBtn.GetComponent<Button> ().enabled = true;
					isBuyBtnCanClick = true;
					notActive.SetActive (false);
				}
			} else {
				if (player.money < oneItemPrice * buyCount) {
					buyConfirmBtn.GetComponent<Button> ().enabled = false;
					isBuyBtnCanClick = false;
					notActive.SetActive (true);
				} else {
					buyConfirmBtn.GetComponent<Button> ().enabled = true;
					isBuyBtnCanClick = true;
					notActive.SetActive (false);
				}
			}
			cost.text = NumberFormat.NumberThreeSprite (oneItemPrice * buyCount);
		}

		private void OnDestroy ()
		{
			buyConfirmBtn.onClick.RemoveListener (BuyButtonOnClickHandler);
			tryOnBtn.onClick.RemoveListener (TryOnButtonOnClickHandler);
			closeBtn.onClick.RemoveListener (CloseButtonOnClickHandler);
			minusNum.onClick.RemoveListener (MinusNumBtnOnClickHandler);
			addNum.onClick.RemoveListener (AddNumBtnOnClickHandler);
		}

		public delegate void BuyBtnClickDeleage (int count);
	}
}
