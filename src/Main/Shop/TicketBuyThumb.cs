/*
 * Shows one shop item's image, name, description and price in a row and runs its purchase. Tapping
 * the buy button opens a confirmation dialog under the UI container. That dialog's buy callback
 * adds a purchase-logic component to this object, holding the item id and the chosen count. The
 * owner's isItemCanBuy flag is cleared when a purchase starts and set again when the result
 * arrives, so rows sharing that owner can't start a second purchase meanwhile. On success the
 * header's money and coin figures update, and the ticket or gacha display refreshes depending on
 * item type. SetData must run before any tap, because the handlers read the item info and owner it
 * stores.
 */
using UnityEngine;
using System.Collections.Generic;

using Game.Common.Api.Model;

using Game.Common.Api.BusinessEntities;

using Game.Common.Popup;

using Game.Common.Data;
using Game.Common.Scene;

using Game.Util;
using Game.Common.Language;
using Game.Common.Factory;
using Game.Main.Gacha;
using Game.Main.StoryPage;
using Game.Common.GlobalData;

namespace Game.Main.Shop
{
    public class TicketBuyThumb : MonoBehaviour
    {
        public UnityEngine.UI.Image itemImage;
        public UnityEngine.UI.Text decripteTxt;
        public UnityEngine.UI.Text effectText;
        public UnityEngine.UI.Text costTxt;

        public UnityEngine.UI.Image unit;
        public UnityEngine.UI.Image costImage;

        public UnityEngine.UI.Button buyBtn;

        /// <summary>
        /// Set by SetData and read later by the click handlers and the purchase result callback.
        /// </summary>
        private BELShopItemBuyInfo shopItemBuyInfo;
        /// <summary>
        /// Owner whose isItemCanBuy flag serves as a purchase lock shared with other rows.
        /// </summary>
        TicketBuy ticketBuy;

        void Start()
        {
            // Paired with the RemoveListener call in OnDestroy.
            buyBtn.onClick.AddListener(ItemBuyClickHandler);
        }

        public void SetData(TicketBuy ticketBuy, BELShopItemBuyInfo itemBuyInfo)
        {

            this.shopItemBuyInfo = itemBuyInfo;
            this.ticketBuy = ticketBuy;
            itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + shopItemBuyInfo.item.image_resource_name);
            decripteTxt.text = shopItemBuyInfo.itemShop.name;
            effectText.text = shopItemBuyInfo.itemShop.description;
            // Any spend_code other than "coin" gets the second currency's icons.
            if (shopItemBuyInfo.itemShop.spend_code == "coin")
            {
                costImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/shop_icon_coin");
                unit.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/texticon_coin");
            }
            else
            {
                costImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/shop_icon_el");
                unit.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/texticon_el");
            }
            costTxt.text = NumberFormat.NumberThreeSprite(shopItemBuyInfo.itemShop.price);
        }


        private void ItemBuyClickHandler()
        {
            // Taps are ignored while a purchase is pending.
            if (!ticketBuy.isItemCanBuy)
            {
                return;
            }
            GameObject obj = GameObjectFactory.Create("Game/Main/Shop/Prefab/ShopOtherBuyConfirm", SceneConstant.UIContainer.transform);
            ShopOtherBuyConfirm buyConfirm = obj.GetComponent<ShopOtherBuyConfirm>();
            buyConfirm.SetData(shopItemBuyInfo);
            // The dialog calls BuyClickHandler with the quantity the player chose.
            buyConfirm.buyBtnClickHandler = BuyClickHandler;
        }


        private void BuyClickHandler(int count)
        {
            // Each purchase adds a new logic component. Setting launch starts it, and
            // BuyItemFinish receives the outcome and response.
            BELShopBuyItemLogic buyLogic = gameObject.AddComponent<BELShopBuyItemLogic>();
            buyLogic.itemShopId = shopItemBuyInfo.id;
            buyLogic.buyNum = count;
            buyLogic.functionDel = BuyItemFinish;
            buyLogic.launch = true;

            // Blocks further purchases until BuyItemFinish sets the flag back.
            ticketBuy.isItemCanBuy = false;
        }

        private void BuyItemFinish(bool succeed, object obj)
        {
            BELResponse res = obj as BELResponse;
            if (succeed)
            {
                // The item type is converted to int to match the ItemType case values. Other types
                // skip the switch and only get the header update.
                switch (System.Convert.ToInt32(this.shopItemBuyInfo.item.type))
                {
                    case (int)ItemType.TicketRecovery:
                        TicketCheck ticketCheck = SceneConstant.sceneContainer.pageContainer.GetComponentInChildren<TicketCheck>();
                        if (ticketCheck != null)
                        {
                            ticketCheck.Refresh();
                        }
                        PopupDlgController.Popup(LanguageJP.BUY_COMPLETE_TITLE, LanguageJP.SHOP_ITEMBUY_BUYFINISH_MAINTEXT, new List<ConfirmButton> { new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN) }, false);
                        // The header shows free tickets against the default count, plus paid
                        // tickets, all read from the player data.
                        SceneConstant.sceneContainer.header.SetTicketNum(PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num, PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM, PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
                        break;
                    case (int)ItemType.gachaTicket:
                        GameObject dlgObj = GameObjectFactory.Create("Game/Main/Shop/Prefab/ShopJacketGachaBuySuccessDlg", SceneConstant.UIContainer.transform);
                        ShopJacketGachaBuySuccessDlg successDlg = dlgObj.GetComponent<ShopJacketGachaBuySuccessDlg>();
                        successDlg.goToGachaBtn.gameObject.SetActive(true);
                        // The gacha item count is refreshed only if the GachaDetail page is
                        // currently open.
                        Transform gachaDetial = SceneConstant.sceneContainer.pageContainer.FindChild("GachaDetail");
                        if (gachaDetial != null)
                        {
                            GachaDetail GD = gachaDetial.GetComponent<GachaDetail>();
                            GD.RefreshGachaItemNum();
                        }
                        break;
                }
                SceneConstant.sceneContainer.header.SetMoneyNum(res.UPDATE_INFO.player.money);
                // Paid and free coins are shown as one total; for example, 100 coin and 20
                // free_coin display as 120.
                SceneConstant.sceneContainer.header.SetCoinNum(res.UPDATE_INFO.player.coin + res.UPDATE_INFO.player.free_coin);
            }
            else
            {
                PopupDlgController.Popup(LanguageJP.COMMON_ERROR_TITLE, LanguageJP.SHOP_ITEMBUY_ERROR_MAINTEXT, new List<ConfirmButton> { new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN) }, false);
            }
            // Runs on both success and failure, so a failed purchase does not leave buying locked.
            ticketBuy.isItemCanBuy = true;
        }

        void OnDestroy()
        {
            buyBtn.onClick.RemoveListener(ItemBuyClickHandler);
        }

        /// <summary>
        /// Rebinds this row to new data, in the same way as SetData.
        /// </summary>
        public void UpdateItem(TicketBuy ticketBuy, BELShopItemBuyInfo itemBuyInfo)
        {

            SetData(ticketBuy, itemBuyInfo);
        }
    }
}
