/*
 * Shows the owned-items page. The middle panel opens from 30% height to full height, and only then
 * are the player's items with a count above zero gathered. That list goes to the grid's
 * ItemControllerOwnItem and InfiniteScroll, and a no-items message appears when the list is empty.
 * Init fills the shared ownPlayerItem list, so RefreshGrid clears it before running Init again.
 * Item-use dialogs call RefreshGrid after a successful use, and the close button destroys the
 * whole page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;
using Game.Common.Api.Model;
using Game.Common.Api.BusinessEntities;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Sound;

namespace Game.Main.Item
{
	public class Item : Game.Common.Scroll.GridDisplay
	{
		public Button closeBtn;
		public GameObject grid;
		public GameObject middel;
		public Text notReceiveText;

		private List<GameObject>  itemList = new List<GameObject>();
		private List<BELPlayerItem> playerItemList;
		private List<BELPlayerItem> ownPlayerItem = new List<BELPlayerItem>(); 
		private BELPlayerItem selectedItem;
		private GameObject itemUseCommonDlg;
		private GameObject itemChange;
		/// <summary>
		/// Only width is read here: it is passed to SetArrowBtn together with the owned count.
		/// </summary>
		private const float width = 285, height = 415;

		void Awake()
		{
			// Starts the panel squashed to 30% height so the tween in Start has something to open.
			middel.transform.localScale = new Vector3(1, 0.3f, 1);
		}

		void Start()
		{
			closeBtn.onClick.AddListener(CloseBtnClicked);

			// The grid is filled only once the open tween finishes, through AddItems.
			middel.transform.DOScaleY(1, 0.3f).OnComplete(AddItems);
		}

		void AddItems()
		{
			StartCoroutine(Init());
		}

		IEnumerator Init()
		{
			playerItemList = BELLocalPlayerData.GetBELPlayerItemFromMItem();

			foreach (BELPlayerItem  playerItem in playerItemList)
			{
				// Items with a zero or negative count are skipped, so used-up items drop out of
				// the grid on refresh.
				if (playerItem.num <= 0)
				{
					continue;
				}
				ownPlayerItem.Add(playerItem);
			}

			SetArrowBtn(grid, ownPlayerItem.Count, width, 3);
			var itemController = this.grid.GetComponent<ItemControllerOwnItem>();
			if (itemController != null)
			{
				itemController.SetData(ownPlayerItem);
			}

			var itemScroll = this.grid.GetComponent<InfiniteScroll>();
			if (itemScroll != null)
			{
				// At most CREATE_DETAULT_ITEM_COUNT cells are created. For example, 3 owned items
				// with a larger constant creates 3 cells.
				itemScroll.DefaultItemCount = ownPlayerItem.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : ownPlayerItem.Count;
				itemScroll.CreatDefaultItem();
			}

			if(ownPlayerItem.Count <= 0) {
				notReceiveText.text = Game.Common.Language.LanguageJP.ITEM_OWNITEM_NOITEM;
				notReceiveText.gameObject.SetActive(true);

			} else {
				notReceiveText.gameObject.SetActive(false);
			}

			yield return 1;

		}

		public void RefreshGrid()
		{
			// Without this clear, Init would append every owned item a second time.
			ownPlayerItem.Clear();
			StartCoroutine(Init());
		}

		public void ItemThumbClicked(ItemThumb itemThumb)
		{
			selectedItem = itemThumb.playerItem;
			this.itemUseCommonDlg = Game.Common.Factory.GameObjectFactory.Create("Game/Main/Item/Prefab/ItemUseCommonDlg",
				Game.Common.Scene.SceneConstant.UIContainer.transform);
			ItemUseCommonDlg itemUseDlg = this.itemUseCommonDlg.GetComponentInChildren<ItemUseCommonDlg>();
			itemUseDlg.SetData(selectedItem);
		}

		void ClosePopup()
		{
			Destroy(this.itemChange);
		}

		public void CloseBtnClicked()
		{
			Destroy(this.gameObject);
		}

		void OnDestroy()
		{
			closeBtn.onClick.RemoveListener(CloseBtnClicked);
		}
	}
}
