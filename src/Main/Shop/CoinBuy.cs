/*
 * Shows the coin shop panel. Awake squashes the middle panel to 30% height, and Start tweens it
 * back to full height over 0.3 s. When the tween finishes, Init fills the scrolling grid with the
 * coin products for the current charge group and platform. A purchase is routed by the player's
 * stored age_range: 0 opens the age confirmation dialog, values below 3 first ask the server for
 * the charge limit, and anything else goes straight to payment.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Payment;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.Util;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

namespace Game.Main.Shop {
	public class CoinBuy :GridDisplay {

		/// <summary>
		/// 関閉じるボタン.
		/// </summary>
		public Button closeBtn;
		public GameObject grid;
		public GameObject middel;
		List<MProduct> products;
		private MProduct _product;

		private List<GameObject> gameObjectList = new List<GameObject>();

		float width = 285.0f; 
		float height = 415.0f;

		void Awake()
		{
			middel.transform.localScale = new Vector3 (1.0f, 0.3f, 1.0f); 
		}

		void Start()
		{
			closeBtn.onClick.AddListener (CloseBtnClicked);
			middel.transform.DOScaleY (1.0f, 0.3f).OnComplete(AddItems);
		}

		void AddItems()
		{
			StartCoroutine(Init());
		}

		/// <summary>
		/// All the work happens before the single yield, so the grid is filled within the
		/// coroutine's first step. The controller receives the full product list. The scroll
		/// creates only as many pooled cells as the smaller of the product count and
		/// CREATE_DETAULT_ITEM_COUNT.
		/// </summary>
		public IEnumerator Init()
		{
			//set cell num 
			int currentGroupID = PlayerData.playerSignInResponseData.systemInfo.m_parameter.CURRENT_GROUP_ID_FOR_CHARGE;
			products = MasterData.GetProductByGroupAndPlatform(currentGroupID, Constants.platform);

			SetArrowBtn(grid, products.Count, width, 3);

			ItemControllerCoin itemController = grid.GetComponent<ItemControllerCoin>();
			if ( itemController != null )
			{
				itemController.SetData(products);
			}

			InfiniteScroll itemScroll = grid.GetComponent<InfiniteScroll>();
			if ( itemScroll != null )
			{
				itemScroll.DefaultItemCount = products.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : products.Count;
				itemScroll.CreatDefaultItem();
			}
			yield return 1;
		}

		/// <summary>
		/// currentRequestTime is reset before every path. _product is kept for PurchuseCallBack.
		/// The limit-check component goes on the thumb's object, so ReleaseEnableStatus can
		/// re-enable that thumb's buy button, which stays disabled until then.
		/// </summary>
		public void PurchaseProductCheck(MProduct product, CoinBuyThumb coinBuyThumb)
		{
			PaymentManager.currentRequestTime = 0;
			_product = product;

			Player playerData = PlayerDataGetter.GetPlayer ();
			if( playerData.age_range == 0 ) {
				// 初回決済
				GameObject go = GameObjectFactory.Create ("Game/Main/Shop/Prefab/AgeConfirmMenu", SceneConstant.UIContainer.transform);
				AgeConfirmMenu script = go.GetComponent<AgeConfirmMenu> ();
				script.SetData (product);
			} else if (playerData.age_range < 3) {
				coinBuyThumb.buyBtn.enabled = false;
				BELCheckChargeLimitLogic buyLogic = coinBuyThumb.gameObject.AddComponent<BELCheckChargeLimitLogic> ();
				buyLogic.product = product;
				buyLogic.functionDel = PurchuseCallBack;
				buyLogic.ReleaseEnable = ReleaseEnableStatus;
				buyLogic.launch = true;
			} else {
				PaymentManager.GetInstance (null).StartPay (product.product_id);
			}
		}

		void PurchuseCallBack(bool success, object obj){
			BELResponse response = obj as BELResponse;
			if ( !response.API_INFO.can_charge ) {
				string title = LanguageJP.SHOP_COIN_OVER_TITLE;
				string content = LanguageJP.SHOP_COIN_OVER_CONTENT;
				List<ConfirmButton> buttonInfo = new List<ConfirmButton> ();
				buttonInfo.Add (new ConfirmButton (ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
				PopupDlgController.Popup (title,content,buttonInfo,false);
			} else {
				// Removes the age confirmation dialog, if it is still open under UIContainer,
				// before payment begins.
				Transform questionMenu = SceneConstant.UIContainer.transform.Find ("AgeConfirmMenu");
				if (questionMenu != null) {
					Destroy (questionMenu.gameObject);
				}
				PaymentManager.GetInstance (null).StartPay (_product.product_id);
			}
		}

		private void ReleaseEnableStatus( GameObject game ){
			game.GetComponent<CoinBuyThumb> ().buyBtn.enabled = true;
		}
	   
		public void CloseBtnClicked()
		{
			Destroy(this.gameObject);
		}
		
		void OnDestroy()
		{
			foreach(GameObject gameObject in gameObjectList )
			{
				Destroy(gameObject);
			}

			gameObjectList.Clear();
			closeBtn.onClick.RemoveListener(CloseBtnClicked);
		}
	}
}
