/*
 * Runs the shop's top screen. It plays the page music, re-shows the header each time the screen is
 * enabled, and opens one of four purchase dialogs under the UI container for each button. The back
 * button rebuilds the view stack and then steps back.
 */
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Factory;
using Game.Common.Popup;
using Game.Common.View;
using Game.Common.Language;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Scene;
using Game.Common.Module;
using Game.Common.Api.BusinessEntities;
using Game.Common.Sound;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Assetbundle;

namespace Game.Main.Shop
{
	/// <summary>
	/// 商店界面
	/// </summary>

	public class ShopTop : MonoBehaviour
	{	
		/// <summary>
		/// 戻る按键
		/// </summary>
		public Button backBtn;
		/// <summary>
		/// 服按键
		/// </summary>
		public Button jacketBuyBtn;
		/// <summary>
		/// 门票按键
		/// </summary>
		public Button ticketBuyBtn;
		/// <summary>
		/// 道具按键
		/// </summary>
		public Button itemBuyBtn;
		/// <summary>
		/// 钻石按键
		/// </summary>
		public Button coinBuyBtn;
		/// <summary>
		/// 构架时进行的处理.
		/// </summary>
		private void Start ()
		{
			//声音输出
			SoundControll.getInstance ().CreateSound ("mypage", AssetBundleName.bgm.ToString (), null);
			backBtn.onClick.AddListener (BackBtnClickHandler);
			jacketBuyBtn.onClick.AddListener (JacketBuyButtonOnClickHandler);
			ticketBuyBtn.onClick.AddListener (TicketBuyButtonOnClickHandler);
			itemBuyBtn.onClick.AddListener (ItemBuyButtonOnClickHandler);
			coinBuyBtn.onClick.AddListener (CoinBuyButtonOnClickHandler);
		}
		/// <summary>
		/// 画面再表示処理.
		/// </summary>
		private void OnEnable ()
		{
			// When the header is null, the side-menu state is also left unchanged.
			if (SceneConstant.sceneContainer.header != null) {
				SideMenu.currentSideMenuEnum = SideMenuEnum.Shop;
				SceneConstant.sceneContainer.header.Show ();
			}
		}

		private void JacketBuyButtonOnClickHandler ()
		{
			// Each press creates a new dialog instance, and the handler keeps no reference to it,
			// so repeated presses create further instances.
			GameObject jacket = GameObjectFactory.Create ("Game/Main/Shop/Prefab/ShopJacketDlg", SceneConstant.UIContainer.transform);
		}

		private void TicketBuyButtonOnClickHandler ()
		{
			GameObject jacket = GameObjectFactory.Create ("Game/Main/Shop/Prefab/TicketBuy", SceneConstant.UIContainer.transform);
		}

		private void ItemBuyButtonOnClickHandler ()
		{
			GameObject jacket = GameObjectFactory.Create ("Game/Main/Shop/Prefab/ItemBuy", SceneConstant.UIContainer.transform);
		}

		private void CoinBuyButtonOnClickHandler ()
		{
			GameObject jacket = GameObjectFactory.Create ("Game/Main/Shop/Prefab/CoinBuy", SceneConstant.UIContainer.transform);
		}

		private void BackBtnClickHandler ()
		{
			// Both entries are pushed, MyPage first, before Back runs, so the stack holds MyPage
			// below Shop when Back is called.
			ViewStackController.GetInstance ().Push ("Game/Main/MyPage/Prefab/MyPage");
			ViewStackController.GetInstance ().Push ("Game/Main/Shop/Prefab/Shop");
			ViewController.GetInstance ().Back (null, true);
		}

		private void OnDestroy ()
		{
			// Unhooks the five listeners Start added.
			backBtn.onClick.RemoveListener (BackBtnClickHandler);
			jacketBuyBtn.onClick.RemoveListener (JacketBuyButtonOnClickHandler);
			ticketBuyBtn.onClick.RemoveListener (TicketBuyButtonOnClickHandler);
			itemBuyBtn.onClick.RemoveListener (ItemBuyButtonOnClickHandler);
			coinBuyBtn.onClick.RemoveListener (CoinBuyButtonOnClickHandler);
		}
	}
}
