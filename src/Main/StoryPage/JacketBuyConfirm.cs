/*
 * Fills a purchase confirmation panel for one jacket material from a BELJacketCheckMaterial.
 * SetData loads the item sprite from the asset bundle chosen by the material type, picks the
 * rarity badge and header background, shows the owned and character-only markers, and writes the
 * name, the cost and a formatted price line whose currency depends on the shop spend code.
 * JacketCheckMaterialThumb instantiates this prefab, calls SetData, and passes the object as the
 * body of its buy dialog. All content comes from SetData, because Start is empty.
 */
using Game.Common.Api.Model;
using Game.Common.Language;
using Game.Common.Scene;
using Game.Common.Util;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Popup;
using Game.Common.GlobalData;
using Game.Common.Data;
using DG.Tweening;
using UnityEngine.EventSystems;
using Game.Common.Delegate;
using Game.Common.Api.BusinessEntities;
using Game.Common.Factory;
using Game.Api.Model.PlayerSignIn;
using Game.Main.Gacha;
using static Game.Scenario.ScenarioData;
using Game.Common.Assetbundle;
using Game.Util;
using Game.Tutorial;
using Game.Events.Jacket;
using Game.Events.StoryPage;

namespace Game.Main.StoryPage
{
    public class JacketBuyConfirm : MonoBehaviour
    {
        public Image itemImage;
        public Image topBg;
        public Image rareIcon;
        public Image iconOwn;
        public Image onlyIcon;
        public Text itemName;
        public Image unitIconImage;
        public Text cost;
        public Image unitText;
        public Text priceText;

        /// <summary>
        /// Stored by SetData; nothing else in this class reads it.
        /// </summary>
        BELJacketCheckMaterial jacketCheck;

        void Start()
        {

        }

        public void SetData(BELJacketCheckMaterial jacketCheck)
        {
            this.jacketCheck = jacketCheck;

            // Maps the material type to an asset bundle: 1 logo, 2 effect, 3 make, 4 face, 5 body,
            // 6 background. Any other type leaves itemImage with whatever sprite it already has.
            switch (jacketCheck.jacketMaterial.type)
            {
                case 3:
                    SetItemImage(AssetBundleName.make, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                case 4:
                    SetItemImage(AssetBundleName.face, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                case 5:
                    SetItemImage(AssetBundleName.body, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                case 1:
                    SetItemImage(AssetBundleName.logo, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                case 2:
                    SetItemImage(AssetBundleName.effect, jacketCheck.jacketMaterial.image_resource_name);
                    break;
                case 6:
                    SetItemImage(AssetBundleName.background, jacketCheck.jacketMaterial.image_resource_name);
                    break;
            }

            // Rarity ids 1, 2 and 3 pick the N, R and SR badge and header. Any other id keeps both
            // names empty, so the lookups below get only the folder path.
            string rareString = string.Empty;
            string topBgString = string.Empty;
            if (jacketCheck.jacketMaterial.m_jacket_material_rarity_id == 1)
            {
                rareString = "NomalIcon";
                topBgString = "keyItemBG_N";
            }
            else if (jacketCheck.jacketMaterial.m_jacket_material_rarity_id == 2)
            {
                rareString = "RegulrIcon";
                topBgString = "keyItemBG_R";
            }
            else if (jacketCheck.jacketMaterial.m_jacket_material_rarity_id == 3)
            {
                rareString = "SRIcon";
                topBgString = "keyItemBG_SR";
            }
            topBg.sprite = PrefabImage.Get("Game/Main/StoryPage/Prefab/Image/" + topBgString);

            // Only a spend code of exactly "coin" prices in coin. Every other code gets the money
            // wording, and the same split chooses the unit icons further down.
            if (jacketCheck.mItemShop.spend_code == "coin")
            {
                priceText.text = string.Format(LanguageJP.STORYPAGE_JACKETCHECK_JACKETBUY_CONFIRMTEXT,
                                                            NumberFormat.NumberThreeSprite(jacketCheck.mItemShop.price) + LanguageJP.SHOP_MONEY_COIN);
            }
            else
            {
                priceText.text = string.Format(LanguageJP.STORYPAGE_JACKETCHECK_JACKETBUY_CONFIRMTEXT,
                                                                        NumberFormat.NumberThreeSprite(jacketCheck.mItemShop.price) + LanguageJP.SHOP_MONEY_MONEY);
            }

            rareIcon.sprite = PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + rareString);
            iconOwn.gameObject.SetActive(jacketCheck.isOwn);
            // An id of 0 means no character restriction. The icon is only ever switched on here,
            // so with id 0 it keeps the active state the prefab gave it.
            if (jacketCheck.jacketMaterial.only_m_character_id != 0)
            {
                string iconStr = MasterData.GetMcharacter(jacketCheck.jacketMaterial.only_m_character_id).image_resource_name;
                onlyIcon.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/" + iconStr + "_name_only");
                onlyIcon.gameObject.SetActive(true);
            }
            itemName.text = jacketCheck.mItemShop.name;
            if (jacketCheck.mItemShop.spend_code == "coin")
            {
                unitIconImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/shop_icon_coin");
                unitText.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/texticon_coin");
            }
            else
            {
                unitIconImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/shop_icon_el");
                unitText.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/texticon_el");
            }
            // cost shows the bare formatted number, while priceText above appends the currency
            // word to the same value.
            cost.text = NumberFormat.NumberThreeSprite(jacketCheck.mItemShop.price);

        }

        /// <summary>
        /// Adds a new AssetBundleSpriteSetter on every call, so calling SetData again on the same
        /// object stacks another component. The setter is given itemImage to fill.
        /// </summary>
        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(type.ToString(), sourcName, itemImage);
        }
    }
}
