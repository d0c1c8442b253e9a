/*
 * Shows a secret's jacket material that the player does not own, together with its price, and runs
 * the purchase. SetData must come before any click, because it builds the jacketBuy record that
 * the click handler and JacketBuyComplete read. A click first checks package space against the
 * jacket limit and shows the package-full popup when space has reached it. Otherwise the click
 * compares the player's balance with the price and opens the confirm popup, with an active or an
 * unclickable buy button. A successful purchase shows a completion popup and updates the header
 * balances. The popup's OK button calls RefreshParent with the stored secret info.
 */
using DG.Tweening;
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Main.Gacha;
using Game.Util;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MCharacterSecretInfo = Game.Api.Model.PlayerSignIn.MCharacterSecretInfo;
using Player = Game.Api.Model.PlayerSignIn.Player;

namespace Game.Main.StoryPage
{
    /// <summary>
    /// 未拥有上衣的秘密
    /// </summary>
    public class SecretDetailNoJacketSecret : MonoBehaviour
    {
        /// <summary>
        /// 刷新父物件
        /// </summary>
        public delegate void RefreshParentHandler(MCharacterSecretInfo characterSecretInfo);

        /// <summary>
        /// 上衣图片
        /// </summary>
        public Image jacketImage;

        /// <summary>
        /// 描述
        /// </summary>
        public Text jacketDescription;

        /// <summary>
        /// 图标物件
        /// </summary>
        public Image coinIcon;

        /// <summary>
        /// 成本
        /// </summary>
        public Text cost;

        /// <summary>
        /// 图像物件
        /// </summary>
        public Image unitIcon;

        /// <summary>
        /// 买上衣按钮
        /// </summary>
        public Button jacketBuyBtn;

        /// <summary>
        /// 变量：刷新父物件
        /// </summary>
        public RefreshParentHandler RefreshParent;

        /// <summary>
        /// 变量：角色秘密资讯
        /// </summary>
        private MCharacterSecretInfo characterSecretInfo;

        /// <summary>
        /// 变量：上衣素材
        /// </summary>
        private MJacketMaterial mJacketMaterial;

        /// <summary>
        /// 变量：购买上衣资料
        /// </summary>
        private BELJacketCheckMaterial jacketBuy;

        /// <summary>
        /// 变量：购买确认弹出窗口
        /// </summary>
        private GameObject buyConfirmPopup;

        /// <summary>
        /// 开始回合前初始化。
        /// </summary>
        private void Start()
        {
            // 买上衣按钮按下处理程序
            jacketBuyBtn.onClick.AddListener(JacketBuyBtnClickHankler);
        }

        /// <summary>
        /// 设定资料
        /// </summary>
        /// <param name="characterSecretInfo">角色的秘密资讯</param>
        public void SetData(MCharacterSecretInfo characterSecretInfo)
        {
            // A new purchase record is made on every SetData call, so the buy button always works
            // on the secret most recently set.
            jacketBuy = new BELJacketCheckMaterial();
            // RefreshData hands this stored info back through RefreshParent after a purchase.
            this.characterSecretInfo = characterSecretInfo;
            // The material supplies the image type, resource name and title. It is also stored on
            // jacketBuy for the confirm popup.
            mJacketMaterial = Game.Common.GlobalData.MasterData.GetMJacketMaterial(characterSecretInfo.m_jacket_material_id);
            // The shop entry for the same jacket id gives the currency code, the price and the
            // shop id that JacketBuyComplete sends with buyNum 1.
            MItemShop mItemShop = Game.Common.GlobalData.MasterData.GetMItemShopByJacketMaterialId(characterSecretInfo.m_jacket_material_id);
            // The same jacket id is copied onto the purchase record that JacketBuyConfirm.SetData
            // receives.
            jacketBuy.jacketMaterialId = characterSecretInfo.m_jacket_material_id;
            // The material reference is shared, not looked up again, so the popup and this card
            // show the same master entry.
            jacketBuy.jacketMaterial = mJacketMaterial;
            // The click handler reads spend_code and price from this entry. For example, with
            // price 300 on a coin item, coin 100 plus free_coin 250 gives 350, so the buy button
            // is active. The same price on a money item with money 200 makes the buy button
            // unclickable. Package space is checked before any of this: space 50 against a limit
            // of 50 counts as full, because the test is greater-or-equal.
            jacketBuy.mItemShop = mItemShop;

            // jacket 类型
            switch (mJacketMaterial.type)
            {
                // 妆容
                case 3:
                    // Type 3 loads from the make bundle. The enum name becomes the bundle name
                    // through ToString. Any type outside 1 to 6 sets no image.
                    SetItemImage(AssetBundleName.make, mJacketMaterial.image_resource_name);
                    break;

                // 表情
                case 4:
                    // Type 4 loads the image from the face bundle.
                    SetItemImage(AssetBundleName.face, mJacketMaterial.image_resource_name);
                    break;

                // 上身
                case 5:
                    // Type 5 loads the image from the body bundle.
                    SetItemImage(AssetBundleName.body, mJacketMaterial.image_resource_name);
                    break;

                // 标志
                case 1:
                    // Type 1 loads the image from the logo bundle.
                    SetItemImage(AssetBundleName.logo, mJacketMaterial.image_resource_name);
                    break;

                // 特效
                case 2:
                    // Type 2 loads the image from the effect bundle.
                    SetItemImage(AssetBundleName.effect, mJacketMaterial.image_resource_name);
                    break;

                // 背景
                case 6:
                    // Type 6 loads the image from the background bundle.
                    SetItemImage(AssetBundleName.background, mJacketMaterial.image_resource_name);
                    break;
            }

            // 上衣 名称
            jacketDescription.text = mJacketMaterial.title;

            // 是代币
            if (mItemShop.spend_code == "coin")
            {
                // 金币图片
                this.coinIcon.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/shop_icon_coin");

                // 图片
                this.unitIcon.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/texticon_coin");
            }
            else
            {
                // 金币图片
                this.coinIcon.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/shop_icon_el");

                // 图片
                this.unitIcon.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/texticon_el");
            }

            // 买价格
            this.cost.text = NumberFormat.NumberThreeSprite(mItemShop.price);
        }

        /// <summary>
        /// 设置项目图像
        /// </summary>
        /// <param name="type">素材包类型</param>
        /// <param name="sourcName">资源名称</param>
        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            // 新增AssetBundleSpriteSetter
            AssetBundleSpriteSetter bundleSprite = gameObject.AddComponent<AssetBundleSpriteSetter>();

            // 建立图片
            bundleSprite.CreateSprite(type.ToString(), sourcName, jacketImage);
        }

        /// <summary>
        /// 买上衣按钮按下处理程序
        /// </summary>
        private void JacketBuyBtnClickHankler()
        {
            // 播放点击音效
            SoundControll.getInstance().CreateSound("tap", "sound", null);

            // 买上衣确认
            GameObject jacketBuyConfirm = GameObjectFactory.Instantiate("Game/Main/StoryPage/Prefab/JacketBuyConfirm", null);

            // 买上衣确认
            JacketBuyConfirm jacketBuyConfirmScript = jacketBuyConfirm.GetComponent<JacketBuyConfirm>();

            // 设定资料
            jacketBuyConfirmScript.SetData(jacketBuy);

            // 包裹空间
            int packageSpace = BELLocalPlayerData.GetPackageSpace();

            // 玩家上衣限制
            int playerJacketLimit = PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num;

            // 包大于或等于上衣限制
            if (packageSpace >= playerJacketLimit)
            {
                // 包裹已满显示
                GameObject gachaShowPackageFull = GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaShowPackageFull", SceneConstant.UIContainer.transform);

                // 包裹已满显示
                GachaShowPackageFull gachaShowPackageFullScript = gachaShowPackageFull.GetComponent<GachaShowPackageFull>();

                // 包的空间
                int playerPackageSpace = BELLocalPlayerData.GetPackageSpace();

                // 上衣物料极限
                int jacketMaterialLimitNum = PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num;

                // 设定资料
                gachaShowPackageFullScript.SetData(playerPackageSpace, jacketMaterialLimitNum);

                // 打开按钮
                gachaShowPackageFullScript.ShowButton();
            }
            else
            {
                // 确定
                bool confirm = false;

                // 玩家
                Player player = PlayerDataGetter.GetPlayer();

                // 该物品必须花金币
                if (jacketBuy.mItemShop.spend_code == "coin")
                {
                    // 玩家能买
                    if (player.coin + player.free_coin >= jacketBuy.mItemShop.price)
                    {
                        // 玩家买
                        confirm = true;
                    }
                    else
                    {
                        // 玩家不能买
                        confirm = false;
                    }
                }
                else
                {
                    // 玩家能买
                    if (player.money >= jacketBuy.mItemShop.price)
                    {
                        // 玩家买
                        confirm = true;
                    }
                    else
                    {
                        // 玩家不能买
                        confirm = false;
                    }
                }

                // 购买确认
                if (confirm)
                {
                    // 购买弹出窗口
                    buyConfirmPopup = PopupDlgController.Popup(LanguageJP.BUY_DLG_TITLE, jacketBuyConfirm, new Vector2(0, 0), Vector3.one, new List<ConfirmButton>
            {
                new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.JACKET_BUY, JacketBuyComplete, false),
                new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, null)
            });
                }
                else
                {
                    // 购买弹出窗口
                    PopupDlgController.Popup(LanguageJP.BUY_DLG_TITLE, jacketBuyConfirm, new Vector2(0, 0), Vector3.one, new List<ConfirmButton>
            {
                new ConfirmButton(ConfirmButtonType.NotClickBtn, LanguageJP.JACKET_BUY, null, false),
                new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, null)
            });
                }
            }
        }

        /// <summary>
        /// 确认购买上衣
        /// </summary>
        private void JacketBuyComplete()
        {
            // 商店购买逻辑
            BELShopBuyItemLogic buyItemLogic = gameObject.AddComponent<BELShopBuyItemLogic>();

            // 商店项目id
            buyItemLogic.itemShopId = jacketBuy.mItemShop.id;

            // 购买数量
            buyItemLogic.buyNum = 1;

            // 功能设置
            buyItemLogic.functionDel = BuyJacketFinish;

            // 启动
            buyItemLogic.launch = true;
        }

        /// <summary>
        /// 买上衣已完成
        /// </summary>
        /// <param name="succeed">成功</param>
        /// <param name="obj">回应物件</param>
        private void BuyJacketFinish(bool succeed, object obj)
        {
            // BEL响应
            BELResponse response = obj as BELResponse;

            // 完毕
            if (succeed)
            {
                // 购买已完成
                string title = LanguageJP.BUY_COMPLETE_TITLE;

                // 购买已完成文字
                string message = LanguageJP.EVENT_BUY_JACKET_CHECKPOINT;

                // 确认按钮
                List<ConfirmButton> confirmButton = new List<ConfirmButton>();

                // 确认按钮选择
                confirmButton.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, RefreshData, true));

                // 弹出Dlg
                PopupDlgController.Popup(title, message, confirmButton, false);

                // 已设置金额数量
                SceneConstant.sceneContainer.header.SetMoneyNum(response.UPDATE_INFO.player.money);

                // 硬币数量已设置
                SceneConstant.sceneContainer.header.SetCoinNum(response.UPDATE_INFO.player.coin + response.UPDATE_INFO.player.free_coin);
            }

            // 购买弹出
            if (buyConfirmPopup != null)
            {
                // buyConfirmPopup is assigned only on the affordable path, so it is the popup
                // whose Yes button started this purchase. It is removed on both success and
                // failure. On failure the completion popup and the header update are skipped.
                Destroy(buyConfirmPopup);
            }
        }

        /// <summary>
        /// 刷新数据信息
        /// </summary>
        private void RefreshData()
        {
            // 刷新父物件
            if (RefreshParent != null)
            {
                // 刷新父物件
                RefreshParent(characterSecretInfo);
            }
        }

        /// <summary>
        /// 当 Object 被 Destory 前会呼叫在这个 Unity Event Function，与 Awake 呼叫对映。
        /// </summary>
        private void OnDestroy()
        {
            // 买上衣按钮按下处理程序
            jacketBuyBtn.onClick.RemoveListener(JacketBuyBtnClickHankler);
        }
    }
}
