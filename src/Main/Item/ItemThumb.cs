/*
 * Shows one owned item in the grid and opens the matching dialog when its button is pressed.
 * SetData fills the image, count, name and description, and greys out the cell for some types.
 * Type 9 is always blocked. Type 12 is blocked once the save dictionary already holds
 * MAX_CHARACTER_GROUP_NUM entries. DetailBtnClicked opens FavorUpItemDlg for type 13, only logs
 * for type 9, and opens ItemUseCommonDlg for every other type.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common;
using Game.Util;
using Game.Common.Api.Model;
using DG.Tweening;
using Game.Common.Language;
using Game.Common.Sound;
using Game.Common.GlobalData;

namespace Game.Main.Item
{
	public class ItemThumb : MonoBehaviour
	{
		public Image itemImage;
		public Text title;
		public Text body;
		public Text num;
		public Text btnText;
		public Button detailBtn;
		public GameObject notActive;
		/// <summary>
		/// Set by SetData; read when the button is pressed to choose and fill the dialog.
		/// </summary>
		public BELPlayerItem playerItem;
		public PopupClicked PopupClickHandler;
		public delegate void PopupClicked(ItemThumb itemThumb);

		void Start()
		{
			detailBtn.onClick.AddListener(DetailBtnClicked);
		}

		public void SetData(BELPlayerItem playerItem)
		{
			this.playerItem = playerItem;
			// The sprite is loaded from the item's image_resource_name under the shared item image
			// folder.
			itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + playerItem.item.image_resource_name);
			num.text = playerItem.num.ToString();
			title.text = playerItem.item.name;
			body.text = playerItem.item.description;
			btnText.text = Game.Common.Language.LanguageJP.ITEM_BTN;

			// notActive and detailBtn are set in every branch, so a reused cell never keeps a
			// previous item's state.
			if(playerItem.item_type == 9) {
				notActive.SetActive(true);
				detailBtn.enabled = false;
			} else if(playerItem.item_type == 12) {
				var player_saves = Game.Common.Data.PlayerDataGetter.GetPlayerSaveDictionary();
				var _player_item = Game.Common.Api.Model.BELLocalPlayerData.GetPlayerItemByType((int)ItemType.CharacterGroupAdd);
				int count = _player_item == null ? 0 : _player_item.num;
				// Blocks the button once the group count reaches the maximum. For example, with a
				// maximum of 5 and 5 saves, the cell is greyed out.
				if (player_saves.Count >= Game.Common.Data.PlayerDataGetter.GetSystemInfo().m_parameter.MAX_CHARACTER_GROUP_NUM) {
					notActive.SetActive(true);
					detailBtn.enabled = false;
				} else {
					notActive.SetActive(false);
					detailBtn.enabled = true;
				}
				
			} else {
				notActive.SetActive(false);
				detailBtn.enabled = true;
			}
		}

		public void DetailBtnClicked()
		{
			if(playerItem.item_type == 13) {
				var itemChange = Game.Common.Factory.GameObjectFactory.Create("Game/Main/StoryPage/Prefab/FavorUpItemDlg",
					Game.Common.Scene.SceneConstant.UIContainer.transform);
				Game.Main.StoryPage.FavorUpItemDlg favorUpItemDlg = itemChange.GetComponent<Game.Main.StoryPage.FavorUpItemDlg>();
				favorUpItemDlg.SetData(playerItem);
			} else if (playerItem.item_type == 9) {
				Debug.Log("item is gacha ticket...");	
			} else {
				var itemUseCommonDlg = Game.Common.Factory.GameObjectFactory.Create("Game/Main/Item/Prefab/ItemUseCommonDlg",
					Game.Common.Scene.SceneConstant.UIContainer.transform);
				ItemUseCommonDlg itemUseDlg = itemUseCommonDlg.GetComponentInChildren<ItemUseCommonDlg>();
				itemUseDlg.SetData(playerItem);
			}
		}

		/// <summary>
		/// Entry point used by ItemControllerOwnItem when the scroll rebinds this cell to another
		/// item.
		/// </summary>
		public void UpdateItem(BELPlayerItem playerItem)
		{
			this.SetData(playerItem);
		}
	}
}
