/*
 * Displays one jacket material as a tappable thumbnail and runs the flows a tap leads to. SetData
 * fills the same visuals as JacketBuyConfirm; JacketCheckPoint creates these thumbnails and sets
 * iconWear itself. Tapping an unowned material checks package space and currency, then opens a buy
 * dialog wrapping a JacketBuyConfirm panel. Yes starts a one-item shop purchase, whose callback
 * marks the item owned and refreshes the header. Tapping an owned material opens the achievement
 * check page, or in final mode offers to wear it through an event popup, while canClick blocks
 * repeat taps.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Util;
using Game.Events.Jacket;
using Game.Events.StoryPage;
using Game.Main.Gacha;
using Game.Util;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Main.StoryPage
{
    public class JacketCheckMaterialThumb : MonoBehaviour, IPointerClickHandler
    {
        public Image itemImage;
        public Image topBg;
        public Image rareIcon;
        public Image iconOwn;
        public Image iconWear;
        public Image onlyIcon;
        public Text itemName;
        public Image unitIconImage;
        public Text cost;
        public Image unitText;

        /// <summary>
        /// Cleared at the start of a tap and set back by the handlers that end a flow, so a second
        /// tap cannot stack popups while one is open.
        /// </summary>
        [HideInInspector]
        public bool canClick = true;

        BELJacketCheckMaterial jacketCheck;
        /// <summary>
        /// The dialog object returned by PopupDlgController. ClosePopupHandler and BuyJacketFinish
        /// destroy it.
        /// </summary>
        GameObject buyConfirmPopup;
        /// <summary>
        /// Selects the owned-tap branch: false opens the achievement page, true runs the event wear
        /// check. JacketCheckPoint never passes it, so it stays false there.
        /// </summary>
        bool isFinal;

        void Start()
        {

        }

        public void SetData(BELJacketCheckMaterial jacketCheck, bool isFinal = false)
        {
            this.isFinal = isFinal;
            this.jacketCheck = jacketCheck;
            // Same type-to-bundle mapping as JacketBuyConfirm: types 1 to 6 load from logo,
            // effect, make, face, body and background. Any other type leaves itemImage unchanged.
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

            string rareString = string.Empty;
            string topBgString = string.Empty;
            // Rarity ids 1 to 3 give the N, R and SR assets. Other ids leave both names empty.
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

            rareIcon.sprite = PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + rareString);
            topBg.sprite = PrefabImage.Get("Game/Main/StoryPage/Prefab/Image/" + topBgString);
            iconOwn.gameObject.SetActive(jacketCheck.isOwn);
            // onlyIcon is shown only for a nonzero character id and is never hidden here.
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
            cost.text = NumberFormat.NumberThreeSprite(jacketCheck.mItemShop.price);

        }

        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            // Each call adds another AssetBundleSpriteSetter to this object.
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(type.ToString(), sourcName, itemImage);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!canClick)
            {
                return;
            }

            // Cleared before any branch runs. The package-full and not-final owned paths reset it
            // at once, while the buy paths wait for a dialog button.
            canClick = false;

            if (!jacketCheck.isOwn)
            {
                // The confirm panel is built and filled before the package check, and becomes the
                // body of the buy dialog below.
                GameObject popup = GameObjectFactory.Instantiate("Game/Main/StoryPage/Prefab/JacketBuyConfirm");
                JacketBuyConfirm popupScript = popup.GetComponent<JacketBuyConfirm>();
                popupScript.SetData(jacketCheck);

                int packageUse = Game.Common.Api.Model.BELLocalPlayerData.GetPackageSpace();
                int packageMax = PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num;
                // The package is full when used space meets or exceeds the limit. With 200 used
                // and a limit of 200, the package-full popup opens instead of the buy dialog and
                // taps are re-enabled right away.
                if (packageUse >= packageMax)
                {
                    GameObject packageFullPopup = GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaShowPackageFull", SceneConstant.UIContainer.transform);

                    GachaShowPackageFull popupGachaShowPackageFull = packageFullPopup.GetComponent<GachaShowPackageFull>();
                    popupGachaShowPackageFull.SetData(BELLocalPlayerData.GetPackageSpace(), PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num);
                    popupGachaShowPackageFull.ShowButton();

                    canClick = true;
                }
                else
                {
                    bool isEnough = false;
                    Player player = PlayerDataGetter.GetPlayer();
                    if (jacketCheck.mItemShop.spend_code == "coin")
                    {
                        // Coin and free coin are pooled: coin 30 plus free_coin 20 covers a price
                        // of 50 but not 51.
                        if (player.coin + player.free_coin >= jacketCheck.mItemShop.price)
                        {
                            isEnough = true;
                        }
                        else
                        {
                            isEnough = false;
                        }
                    }
                    else
                    {
                        // Any non-coin spend code is paid from money alone.
                        if (player.money >= jacketCheck.mItemShop.price)
                        {
                            isEnough = true;
                        }
                        else
                        {
                            isEnough = false;
                        }
                    }

                    if (isEnough)
                    {
                        buyConfirmPopup = PopupDlgController.Popup(LanguageJP.BUY_DLG_TITLE, popup,
                            new Vector2(0, 0), Vector3.one, new List<ConfirmButton>()
                        {
                            new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.JACKET_BUY, JacketBuyComplete, false,true),
                            new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, ClosePopupHandler,true,true)
                        });
                    }
                    else
                    {
                        // Without enough currency, the buy button is a NotClickBtn with no
                        // handler. Only the No button, which runs ClosePopupHandler, ends this
                        // dialog flow.
                        buyConfirmPopup = PopupDlgController.Popup(LanguageJP.BUY_DLG_TITLE, popup,
                            new Vector2(0, 0), Vector3.one, new List<ConfirmButton>()
                        {
                            new ConfirmButton(ConfirmButtonType.NotClickBtn, LanguageJP.JACKET_BUY,null,false,true),
                            new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, ClosePopupHandler,true,true)
                        });
                    }
                }
            }
            else
            {
                if (!isFinal)
                {
                    // JacketAchieveCheckPoint.jacketCheck is a static field, so the new page gets
                    // the material through shared state, assigned right after the page is created.
                    GameObject jacketDetailThumbs = StackViewFactory.Create("Game/Main/StoryPage/Prefab/JacketAchieveCheckPoint", SceneConstant.sceneContainer.pageContainer).gameObject;
                    JacketAchieveCheckPoint jacketAchieve = jacketDetailThumbs.GetComponent<JacketAchieveCheckPoint>();
                    JacketAchieveCheckPoint.jacketCheck = jacketCheck;

                    canClick = true;
                }
                else
                {
                    // In final mode the jacket counts as worn if the current event character has
                    // it in the body, making or face slot.
                    EventCharacter character = EventInstance.GetInstance().GetCurrentEventCharacter();
                    bool isWear = false;
                    if (character.body_m_jacket_material_id == jacketCheck.jacketMaterialId ||
                          character.making_m_jacket_material_id == jacketCheck.jacketMaterialId ||
                          character.face_m_jacket_material_id == jacketCheck.jacketMaterialId)
                    {
                        isWear = true;
                    }

                    // Only an unworn jacket gets the wear prompt. Confirming it runs WearJacket
                    // with the popup object.
                    if (!isWear)
                    {
                        EventFinalCheckPopup finalConfirmPopup = GameObjectFactory.Create("Game/Events/StoryPage/Prefab/EventFinalCheckPopup", SceneConstant.UIContainer.transform).GetComponent<EventFinalCheckPopup>();
                        finalConfirmPopup.ConfirmEvent = WearJacket;
                        finalConfirmPopup.SetData(LanguageJP.EVENT_FINAL_WAER_TITILE, LanguageJP.EVENT_FINAL_WAER_CONTENT, LanguageJP.EVENT_FINAL_WAER_YES_BTN, this);
                    }
                }
            }
        }

        /// <summary>
        /// No-button handler: re-enables taps and removes the dialog if it still exists.
        /// </summary>
        private void ClosePopupHandler()
        {
            canClick = true;

            if (buyConfirmPopup != null)
            {
                Destroy(buyConfirmPopup);
            }
        }

        /// <summary>
        /// Confirm handler of the final-mode wear prompt: re-enables taps, destroys that prompt,
        /// then opens the event jacket edit page in the page container.
        /// </summary>
        private void WearJacket(GameObject popup)
        {
            canClick = true;
            Destroy(popup);

            StackViewFactory.Create("Game/Events/Jacket/Prefab/EventJacketEdit", SceneConstant.sceneContainer.pageContainer);
        }

        /// <summary>
        /// Yes-button handler: attaches a BELShopBuyItemLogic for one unit of this shop item, with
        /// BuyJacketFinish as its result callback. Taps are re-enabled here, before that callback
        /// runs.
        /// </summary>
        private void JacketBuyComplete()
        {
            BELShopBuyItemLogic shopLogic = this.gameObject.AddComponent<BELShopBuyItemLogic>();
            shopLogic.itemShopId = jacketCheck.mItemShop.id;
            shopLogic.buyNum = 1;
            shopLogic.functionDel = BuyJacketFinish;
            shopLogic.launch = true;

            canClick = true;
        }

        /// <summary>
        /// Purchase result, where obj is read as a BELResponse. On success the item is marked owned
        /// locally, so later taps take the owned branch, and the header is refreshed from the
        /// response. The buy dialog is removed whether or not the purchase succeeded.
        /// </summary>
        private void BuyJacketFinish(bool succeed, object obj)
        {
            BELResponse responseInfo = obj as BELResponse;
            if (succeed)
            {
                jacketCheck.isOwn = true;
                iconOwn.gameObject.SetActive(jacketCheck.isOwn);
                // Only an event in final mode gets the event-specific completion text. Every other
                // case shows the regular text.
                if (EventInstance.GetInstance().isEvent)
                {
                    if (isFinal)
                    {
                        PopupDlgController.Popup(LanguageJP.BUY_COMPLETE_TITLE,
                            LanguageJP.EVENT_BUY_COMPLETE_DLG_DESC, new List<ConfirmButton>()
                        {
                             new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN)
                        },false);
                    }
                    else
                    {
                        PopupDlgController.Popup(LanguageJP.BUY_COMPLETE_TITLE,
                            LanguageJP.BUY_COMPLETE_DLG_DESC, new List<ConfirmButton>()
                        {
                             new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN)
                        },false);
                    }
                    
                }
                else
                {
                    PopupDlgController.Popup(LanguageJP.BUY_COMPLETE_TITLE,
                        LanguageJP.BUY_COMPLETE_DLG_DESC, new List<ConfirmButton>()
                    {
                         new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN)
                    },false);
                }

                SceneConstant.sceneContainer.header.SetMoneyNum(responseInfo.UPDATE_INFO.player.money);
                // The header coin count is coin plus free_coin, the same sum the tap handler
                // compares with the price.
                SceneConstant.sceneContainer.header.SetCoinNum(responseInfo.UPDATE_INFO.player.coin + responseInfo.UPDATE_INFO.player.free_coin);
            }

            if (buyConfirmPopup != null)
            {
                Destroy(buyConfirmPopup);
            }
        }
    }
}
