/*
 * Displays one coin product in the shop grid and starts its purchase when the buy button is
 * tapped. The routing repeats CoinBuy.PurchaseProductCheck: age_range 0 opens the age dialog,
 * values below 3 run a server charge-limit check from this object, and others pay directly.
 * ItemControllerCoin rebinds the cell through UpdateItem when the infinite scroll reuses it.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Payment;
using Game.Common.Popup;
using Game.Common.Scene;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Shop {
	public class CoinBuyThumb : MonoBehaviour 
	{
		public Image itemImage;
		public Text decripteTxt;
		public Text costPrice;
		public Text costTitle;		
		public Button buyBtn;

		private MProduct product;

		void Start()
		{
			buyBtn.onClick.AddListener(PurchaseProductCheck);
		}

		public void SetData(MProduct product){
			this.product = product;
			decripteTxt.text = product.description;
			// The yen amount is shown with its default ToString, with no number formatting.
			costPrice.text = product.jpy_amount.ToString() ;
			costTitle.text = product.name ;
		}

		public void PurchaseProductCheck() {
			PaymentManager.currentRequestTime = 0;

			Player playerData = PlayerDataGetter.GetPlayer ();
			if( playerData.age_range == 0 ) {
				// 初回決済
				GameObject go = GameObjectFactory.Create ("Game/Main/Shop/Prefab/AgeConfirmMenu", SceneConstant.UIContainer.transform);
				AgeConfirmMenu script = go.GetComponent<AgeConfirmMenu> ();
				script.SetData (product);
			} else if(playerData.age_range < 3) {
				// BW、初回以降決済
				buyBtn.enabled = false;
				BELCheckChargeLimitLogic buyLogic = this.gameObject.AddComponent<BELCheckChargeLimitLogic> ();
				buyLogic.product = product;
				buyLogic.functionDel = PurchuseCallBack;
				buyLogic.ReleaseEnable = ReleaseEnableStatus;
				buyLogic.launch = true;
			} else {
				// 成人決済
				PaymentManager.GetInstance (null).StartPay (product.product_id);
			}
		}

		void PurchuseCallBack(bool success, object obj){
			BELResponse response = obj as BELResponse;
			// Over the limit, a popup ends the purchase. Otherwise, any open age dialog is removed
			// and payment starts for this cell's product.
			if ( !response.API_INFO.can_charge) {
				string title = LanguageJP.SHOP_COIN_OVER_TITLE;
				string content = LanguageJP.SHOP_COIN_OVER_CONTENT;
				List<ConfirmButton> buttonInfo = new List<ConfirmButton> ();
				buttonInfo.Add (new ConfirmButton (ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
				PopupDlgController.Popup (title,content,buttonInfo,false);
			} else {
				Transform questionMenu = SceneConstant.UIContainer.transform.Find ("AgeConfirmMenu");
				if (questionMenu != null) {
					Destroy (questionMenu.gameObject);
				}
				PaymentManager.GetInstance (null).StartPay (product.product_id);
			}
		}

		private void ReleaseEnableStatus( GameObject game ){
			game.GetComponent<CoinBuyThumb> ().buyBtn.enabled = true;
		}

		public void UpdateItem(MProduct product){
			SetData (product);
		}
	}
}
