/*
 * Dialog shown after a shop item purchase, with three choices: use the item at once, open the item
 * list, or close. SetData must supply the purchased entry before the use button is pressed,
 * because that handler reads the item type from it. Start adds the button listeners and OnDestroy
 * removes them. Every handler destroys the dialog after it acts.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Main.Gacha;
using Game.Main.Item;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Shop
{
    public class ShopBuySuccessDlg : MonoBehaviour
    {
        public Button useItemBtn;

        public Button goToItemListBtn;

        public Button closeBtn;

        /// <summary>
        /// Set by SetData. The use handler is the only one that reads it.
        /// </summary>
        BELShopItemBuyInfo shopItemBuyInfo;

        void Start()
        {
            useItemBtn.onClick.AddListener(UserItemClickHandler);
            goToItemListBtn.onClick.AddListener(GoToItemListClickHandler);
            closeBtn.onClick.AddListener(CloseBtnOnClickHandler);
        }

        public void SetData(BELShopItemBuyInfo itemBuyInfo)
        {
            this.shopItemBuyInfo = itemBuyInfo;
        }

        void UserItemClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound", null);
            // Looks up the player's held item by the purchased item's type, converted to int. If
            // none is found, no follow-up dialog opens and this dialog simply closes.
            PlayerItem playerItem = BELLocalPlayerData.GetPlayerItemByType(System.Convert.ToInt32(shopItemBuyInfo.item.type));
			if(playerItem != null) {
		        BELPlayerItem belPlayerItem = Common.Api.Model.BELLocalPlayerData.GetBELPlayerItem(playerItem,0,string.Empty);
				// Type 13 routes to the StoryPage dialog; every other item type goes to the
				// generic item-use dialog.
				if(belPlayerItem.item_type == 13) {
					//好感度カッター
		            GameObject favorUpItemDlg = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/FavorUpItemDlg", Common.Scene.SceneConstant.UIContainer.transform);
		            StoryPage.FavorUpItemDlg dlg = favorUpItemDlg.GetComponent<StoryPage.FavorUpItemDlg>();
		            dlg.SetData(belPlayerItem);
				}else {
		            GameObject itemUseCommonDlg = GameObjectFactory.Create("Game/Main/Item/Prefab/ItemUseCommonDlg", SceneConstant.UIContainer.transform);
		            // GetComponentInChildren is used here because the script sits below the prefab
		            // root, unlike the FavorUpItemDlg case above.
		            ItemUseCommonDlg dlg2 = itemUseCommonDlg.GetComponentInChildren<ItemUseCommonDlg>();
		            dlg2.SetData(belPlayerItem);
				}
            }
            // Runs whether or not a follow-up dialog was opened.
            Destroy(this.gameObject);
        }

        void GoToItemListClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound", null);
            GameObject itemPage = GameObjectFactory.Create("Game/Main/Item/Prefab/Item", SceneConstant.UIContainer.transform);
            // Also removes the ItemBuy dialog at UIContainer/ItemBuy, leaving the newly created
            // item page in place.
            Destroy(GameObject.Find("UIContainer/ItemBuy"));
            Destroy(this.gameObject);
        }

        void CloseBtnOnClickHandler()
        {
            // Closing plays the cancel sound; the two other buttons play the tap sound.
            SoundControll.getInstance().CreateSound("cancel", "sound", null);
            Destroy(this.gameObject);
        }

        void OnDestroy()
        {
            // Removes the three listeners that Start added.
            useItemBtn.onClick.RemoveListener(UserItemClickHandler);
            goToItemListBtn.onClick.RemoveListener(GoToItemListClickHandler);
            closeBtn.onClick.RemoveListener(CloseBtnOnClickHandler);
        }



    }
}
