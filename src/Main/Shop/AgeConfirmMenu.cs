/*
 * Runs the age confirmation dialog shown before a coin purchase. The player taps one of three age
 * bands, and the band is sent to the server. The age_range that the server returns decides what
 * follows: 1 or 2 shows a notice, and 3 starts payment. For minors, the notice leads into a
 * charge-limit check. With isOnlyAgeCheck set, the answer only closes the dialog and never starts
 * a purchase.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Payment;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Sound;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Game.Main.Shop {
	public class AgeConfirmMenu : MonoBehaviour {

		public Button youngBtn;
		public Button middleBtn;
		public Button olderBtn;
		public Button closeBtn;
		public Text title;
		public Text desc;
		public Text age16Limit;
		public Text ageMiddleLimit;
		public Text age20Greater;
		public MProduct product;
		public bool isOnlyAgeCheck = false; // 年齢確認のみかどうか

		void Start () {
			
		}

		/// <summary>
		/// Each call adds another set of the four listeners, while OnDestroy removes one set, so
		/// call it once per instance.
		/// </summary>
		public void SetData(MProduct product)
		{
			this.product = product;
			youngBtn.onClick.AddListener(YoungButtonOnClickHandler);
			middleBtn.onClick.AddListener(MiddleButtonOnClickHandler);
			olderBtn.onClick.AddListener(OlderButtonOnClickHandler);
			closeBtn.onClick.AddListener(CloseButtonOnClickHandler);
			TextSetting();
		}

		private void TextSetting(){
			youngBtn.GetComponentInChildren<Text>().text = LanguageJP.SHOP_AGE16_LIMIT;
			middleBtn.GetComponentInChildren<Text>().text = LanguageJP.SHOP_AGE16_19_LIMITE;
			olderBtn.GetComponentInChildren<Text>().text = LanguageJP.SHOP_AGE20_GREATER;
			title.text = LanguageJP.SHOP_AGE_CHECK_TITLE;
			desc.text = LanguageJP.SHOP_AGE_POPUP_DESC;
			age16Limit.text = LanguageJP.SHOP_AGE16_LIMITE_DESC;
			ageMiddleLimit.text = LanguageJP.SHOP_AGE16_19_LIMITE_DESC;
			age20Greater.text = LanguageJP.SHOP_AGE20_GREATE_DESC; 
		}

		private void YoungButtonOnClickHandler() {
			SoundControll.getInstance().CreateSound("tap", "sound", null);
			AgeCheck (1);
				
		}
			
		private void MiddleButtonOnClickHandler() {
			SoundControll.getInstance().CreateSound("tap", "sound", null);
			AgeCheck (2);
		}

		private void OlderButtonOnClickHandler() {
			SoundControll.getInstance().CreateSound("tap", "sound", null);
			AgeCheck (3);
		}

		/// <summary>
		/// The request component is added to the shared SceneConstant.coroutine object, not to this
		/// dialog. launch is assigned after age_range and functionDel are set. Tapping the middle
		/// button sends 2.
		/// </summary>
		private void AgeCheck(int ageRange){
			ActiveStatusSwitch(false);
			BELAgeCheckLogic buyLogic = SceneConstant.coroutine.AddComponent<BELAgeCheckLogic> ();
			buyLogic.age_range = ageRange;
			buyLogic.functionDel = AgeCheckCallBack;
			buyLogic.launch = true;
		}

		/// <summary>
		/// The buttons are re-enabled first. The server's player.age_range, not the tapped band,
		/// picks the branch: 1 or 2 counts as a minor and 3 as an adult. On the purchase path, any
		/// other value does nothing.
		/// </summary>
		private void AgeCheckCallBack(bool success, object obj){
			ActiveStatusSwitch(true);
			BELResponse response = obj as BELResponse;
			Player player = response.UPDATE_INFO.player;
			if ( isOnlyAgeCheck ) {
				if (player.age_range < 3 && player.age_range > 0) {
					OnlyAgeCheckCallBack ();
					//未成年の場合 メッセージを表示する
					string title = LanguageJP.SHOP_AGE_CHECK_TITLE;
					string content = LanguageJP.SHOP_AGE_CHECK_CONTENT;
					List<ConfirmButton> buttonInfo = new List<ConfirmButton> ();
					buttonInfo.Add (new ConfirmButton (ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null));
					GameObject dlg = PopupDlgController.Popup (title, content, buttonInfo, false);
				} else {
					// 成人の場合なにもしない
					OnlyAgeCheckCallBack ();
				}

			} else {
				if (success) {
					if (player.age_range < 3 && player.age_range > 0) {
						//未成年の場合 メッセージを表示する
						Destroy (gameObject);
						string title = LanguageJP.SHOP_AGE_CHECK_TITLE;
						string content = LanguageJP.SHOP_AGE_CHECK_CONTENT;
						List<ConfirmButton> buttonInfo = new List<ConfirmButton> ();
						buttonInfo.Add (new ConfirmButton (ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, PurchuseRequest));
						GameObject dlg = PopupDlgController.Popup (title, content, buttonInfo, false);
					} else if (player.age_range == 3) {
						//成人の場合、購入処理を実行する
						OnlyAgeCheckCallBack ();
						// Adults skip the charge-limit check and pay for the stored product
						// directly.
						PaymentManager.GetInstance (null).StartPay (product.product_id);
					}
				} else {
					// This is only logged. The buttons are already re-enabled, so the player can
					// tap a band again.
					Debug.LogError ("age check error!");
				}
			}
		}

		private void OnlyAgeCheckCallBack(){
			// Matches only an instance named AgeConfirmMenu directly under UIContainer; if none is
			// found, nothing is destroyed.
			GameObject dlg = GameObject.Find("UIContainer/AgeConfirmMenu");
			if (null != dlg) {
				Destroy (dlg);
			}
		}

		//---APIリクエスト(コイン購入)---
		private void PurchuseRequest(){
			BELCheckChargeLimitLogic buyLogic = SceneConstant.coroutine.AddComponent<BELCheckChargeLimitLogic> ();
			buyLogic.product = product;
			buyLogic.functionDel = PurchuseCallBack;
			buyLogic.launch = true;
		}
			
		//---APIリクエストコールバック(コイン購入)---
		private void PurchuseCallBack(bool success, object obj){
			BELResponse response = obj as BELResponse;
			// A failed request shows nothing and starts no payment.
			if (success) {
				if ( !response.API_INFO.can_charge) {
					//オーバーリミット
					string title = LanguageJP.SHOP_COIN_OVER_TITLE;
					string content = LanguageJP.SHOP_COIN_OVER_CONTENT;
					List<ConfirmButton> buttonInfo = new List<ConfirmButton> ();
					buttonInfo.Add (new ConfirmButton (ConfirmButtonType.YesBtn, LanguageJP.NO_BTN, null));
					PopupDlgController.Popup (title,content,buttonInfo,false);
				} else {
					//購入する
					GameObject dlg = GameObject.Find("UIContainer/AgeConfirmMenu");
					if (null != dlg) {
						Destroy (dlg);
					}

					PaymentManager.GetInstance (null).StartPay (product.product_id);
				}
			}

		}

		private void CloseButtonOnClickHandler()
		{
			Destroy(this.gameObject);
		}

		private void OnDestroy()
		{
			youngBtn.onClick.RemoveListener(YoungButtonOnClickHandler);
			middleBtn.onClick.RemoveListener(MiddleButtonOnClickHandler);
			olderBtn.onClick.RemoveListener(OlderButtonOnClickHandler);
			closeBtn.onClick.RemoveListener(CloseButtonOnClickHandler);
		}

		/// <summary>
		/// closeBtn is left out so the dialog can still be closed while a request is pending.
		/// </summary>
		private void ActiveStatusSwitch(bool status){
			// ボタンの有効無効切り替え
			youngBtn.enabled = status;
			middleBtn.enabled = status;
			olderBtn.enabled = status;
		}
	}
}
