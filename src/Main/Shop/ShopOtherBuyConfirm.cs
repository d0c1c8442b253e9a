/*
 * Runs a quantity picker and confirmation dialog for buying a shop item. SetData must be called
 * after instantiation and before Start, because Start's first limit check reads the stored item.
 * SetData fills the texts and currency icons and evaluates affordability. The plus and minus
 * buttons change buyCount and re-run ShowBuyBtn, which enables or disables purchase by the
 * player's funds, and then CheckItemBuyCount, which can override that with per-type holding
 * limits. Confirming passes buyCount to buyBtnClickHandler and destroys the dialog, closing just
 * destroys it, and OnDestroy detaches all four button listeners.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.MasterEntities;
using Game.Common.Sound;
using Game.Util;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Shop
{
    public class ShopOtherBuyConfirm : MonoBehaviour
    {
        public Button buyConfirmBtn;
        public Button closeBtn;
        
        /// <summary>
        /// Overlay shown whenever the purchase is blocked, by funds or by a holding limit.
        /// </summary>
        public GameObject notActive;
        public Button minusNum;
        public Button addNum;

        public Image itemImage;
        public Text itemName;
        public Text itemEffect;
        public Text buyItemNum;
        public Text cost;
        public Image costUnitImage;
        public Image unitImage;
        public Text confirmDescription;

        public delegate void BuyItemClickDeleage(int count);

        /// <summary>
        /// Invoked with the chosen count on confirm; if it is left null, the buy button does
        /// nothing.
        /// </summary>
        public BuyItemClickDeleage buyBtnClickHandler;

        private BELShopItemBuyInfo shopItemBuyInfo;
        /// <summary>
        /// Unit price copied from the shop entry in SetData; every displayed total is this times
        /// buyCount.
        /// </summary>
        private int oneItemPrice;
        /// <summary>
        /// Starts at 1 and never goes below it, since the minus handler only decrements above 1.
        /// </summary>
        private int buyCount = 1;
        private Player player;

        /// <summary>
        /// Caches the player on instantiation, before SetData can call ShowBuyBtn, which reads its
        /// currency fields through this reference.
        /// </summary>
        private void Awake()
        {
            player = PlayerDataGetter.GetPlayer();
        }

        void Start()
        {
            buyConfirmBtn.onClick.AddListener(BuyButtonOnClickHandler);
            closeBtn.onClick.AddListener(CloseButtonOnClickHandler);
            minusNum.onClick.AddListener(MinusNumBtnOnClickHandler);
            addNum.onClick.AddListener(AddNumBtnOnClickHandler);

            // Hidden at first because buyCount starts at 1.
            minusNum.gameObject.SetActive(false);
            CheckItemBuyCount();
        }

        public void SetData(BELShopItemBuyInfo itemBuyInfo)
        {
            shopItemBuyInfo = itemBuyInfo;
            itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + shopItemBuyInfo.item.image_resource_name);
            itemName.text = shopItemBuyInfo.itemShop.name;
            itemEffect.text = shopItemBuyInfo.itemShop.description;
            // Any spend_code other than "coin" uses the other icon pair and is checked against
            // player.money in ShowBuyBtn.
            if (shopItemBuyInfo.itemShop.spend_code == "coin")
            {
                unitImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/shop_icon_coin");
                costUnitImage.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/texticon_coin");
            }
            else
            {
                unitImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/shop_icon_el");
                costUnitImage.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/texticon_el");
            }
            buyItemNum.text = buyCount.ToString();
            oneItemPrice = shopItemBuyInfo.itemShop.price;
            ShowBuyBtn();
        }

        /// <summary>
        /// Applies per-type caps for the current buyCount; types not listed leave the state from
        /// ShowBuyBtn as it is. Each branch either blocks purchase and hides plus, or re-runs
        /// ShowBuyBtn and shows plus, so a funds block still holds within the limit.
        /// </summary>
        void CheckItemBuyCount()
        {
            switch(System.Convert.ToInt32(shopItemBuyInfo.item.type))
            {
                case 12:
                    var groupDic = PlayerDataGetter.GetPlayerSaveDictionary();
                    var personBagItem = BELLocalPlayerData.GetPlayerItemByType((int)GlobalData.ItemType.CharacterGroupAdd);
                    var currentPersonBagItemNum = personBagItem == null ? 0 : personBagItem.num;
                    // Blocks when existing groups, unused group items in the bag and the new
                    // purchase together exceed MAX_CHARACTER_GROUP_NUM, e.g. 8 groups + 1 held + 2
                    // bought = 11 over a maximum of 10.
                    if (groupDic.Count + currentPersonBagItemNum + buyCount > PlayerDataGetter.GetSystemInfo().m_parameter.MAX_CHARACTER_GROUP_NUM)
                    {
                        notActive.SetActive(true);
                        buyConfirmBtn.enabled = false;
                        addNum.gameObject.SetActive(false);
                    }
                    else
                    {
                        ShowBuyBtn();
                        addNum.gameObject.SetActive(true);
                    }

                    break;
                case 11:
                    var currentJacketMaterialNum = PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num;
                    var jacketMaterialItem = BELLocalPlayerData.GetPlayerItemByType((int)GlobalData.ItemType.JacketMaterial);
                    var currentJacketMaterialItemNum = jacketMaterialItem == null ? 0 : jacketMaterialItem.num;
                    var jacketMaterialMItem = GlobalData.MasterData.GetMItemByType(11);
                    if (jacketMaterialMItem != null)
                    {
                        // Each held or bought item adds jacketMaterialMItem.value to the limit,
                        // e.g. limit 50, 2 held and buying 1 with value 10 gives 50 + 3 * 10 = 80,
                        // blocked if the maximum is below 80. Without the master item no check
                        // runs.
                        if (currentJacketMaterialNum + (currentJacketMaterialItemNum + buyCount) * jacketMaterialMItem.value > PlayerDataGetter.GetSystemInfo().m_parameter.MAX_MATERIAL_LIMIT_NUM)
                        {
                            notActive.SetActive(true);
                            buyConfirmBtn.enabled = false;
                            addNum.gameObject.SetActive(false);
                        }
                        else
                        {
                            ShowBuyBtn();
                            addNum.gameObject.SetActive(true);
                        }
                    }

                    break;
                case 10:
                    var currentJacketSaveNum = PlayerDataGetter.GetPlayerJacketLimit().jacket_save_limit_num;
                    var jacketSaveItem = BELLocalPlayerData.GetPlayerItemByType((int)GlobalData.ItemType.JacketSnap);
                    var currentjacketSaveItemNum = jacketSaveItem == null ? 0 : jacketSaveItem.num;
                    var jacketSaveMItem = GlobalData.MasterData.GetMItemByType(10);
                    if (jacketSaveMItem != null)
                    {
                        // Same rule as the material branch, applied to the jacket save limit and
                        // MAX_JACKET_SAVE_LIMIT_NUM.
                        if (currentJacketSaveNum + (currentjacketSaveItemNum + buyCount) * jacketSaveMItem.value > PlayerDataGetter.GetSystemInfo().m_parameter.MAX_JACKET_SAVE_LIMIT_NUM)
                        {
                            notActive.SetActive(true);
                            buyConfirmBtn.enabled = false;
                            addNum.gameObject.SetActive(false);
                        }
                        else
                        {
                            ShowBuyBtn();
                            addNum.gameObject.SetActive(true);
                        }
                    }

                    break;
                case 7:
                case 8:
                case 9:
                case 13:
                    // At 99 plus is still shown. One more press reaches 100, which disables buying
                    // and hides plus until minus lowers the count.
                    if (buyCount > 99)
                    {
                        notActive.SetActive(true);
                        buyConfirmBtn.enabled = false;
                        addNum.gameObject.SetActive(false);
                    }
                    else
                    {
                        ShowBuyBtn();
                        addNum.gameObject.SetActive(true);
                    }

                    break;
            }
        }

        /// <summary>
        /// The tap sound plays and the dialog closes only when a handler is set.
        /// </summary>
        void BuyButtonOnClickHandler()
        {
            if (buyBtnClickHandler != null)
            {
                SoundControll.getInstance().CreateSound("tap", "sound");
                buyBtnClickHandler(buyCount);
                Destroy(gameObject);
           }
        }

        void MinusNumBtnOnClickHandler()
        {
            if (buyCount > 1)
            {
                buyCount--;
                // ShowBuyBtn runs before CheckItemBuyCount, so a limit block can still override
                // the funds result.
                ShowBuyBtn();
                CheckItemBuyCount();
                buyItemNum.text = buyCount.ToString();
                if (buyCount == 1)
                {
                    minusNum.gameObject.SetActive(false);
                }
            }
        }

        void AddNumBtnOnClickHandler()
        {
            buyCount++;
            // Same order as in the minus handler; CheckItemBuyCount hides plus once the new count
            // exceeds a limit, which stops further increments.
            ShowBuyBtn();
            CheckItemBuyCount();
            buyItemNum.text = buyCount.ToString();
            minusNum.gameObject.SetActive(true);
        }

        void ShowBuyBtn()
        {
            if (shopItemBuyInfo.itemShop.spend_code == "coin")
            {
                // Both coin balances count toward coin purchases, and the total is oneItemPrice *
                // buyCount, e.g. 120 * 3 = 360.
                if (player.free_coin + player.coin < (oneItemPrice * buyCount))
                {
                    buyConfirmBtn.GetComponent<Button>().enabled = false;
                    notActive.SetActive(true);
                }
                else
                {
                    buyConfirmBtn.GetComponent<Button>().enabled = true;
                    notActive.SetActive(false);
                }
            }
            else
            {
                if (player.money < (oneItemPrice * buyCount))
                {
                    buyConfirmBtn.GetComponent<Button>().enabled = false;
                    notActive.SetActive(true);
                }
                else
                {
                    buyConfirmBtn.GetComponent<Button>().enabled = true;
                    notActive.SetActive(false);
                }
            }
            // The cost text is refreshed on every call so it follows buyCount.
            cost.text = NumberFormat.NumberThreeSprite(oneItemPrice * buyCount);
        }

        void CloseButtonOnClickHandler()
        {
            SoundControll.getInstance().CreateSound("cancel", "sound");
            Destroy(gameObject);
        }

        /// <summary>
        /// Detaches the listeners added in Start.
        /// </summary>
        void OnDestroy()
        {
            buyConfirmBtn.onClick.RemoveListener(BuyButtonOnClickHandler);
            closeBtn.onClick.RemoveListener(CloseButtonOnClickHandler);
            minusNum.onClick.RemoveListener(MinusNumBtnOnClickHandler);
            addNum.onClick.RemoveListener(AddNumBtnOnClickHandler);
        }
    }
}
