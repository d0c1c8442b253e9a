/*
 * Shows the detail card for a secret whose jacket material the player may already own but is not
 * wearing, and sends the player to jacket editing. SetData fills the image, title, owned mark and
 * price from master data, the shop entry and the player's item dictionary. A click on the edit
 * button opens the Jacket view stacked on the page container and then calls
 * closeParentClickHandler so the parent can react. Enabling the object shows the header. The edit
 * listener is added in Start and removed in OnDestroy.
 */
using DG.Tweening;
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Sound;
using Game.Common.View;
using Game.Scenario;
using Game.Util;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Scene;
using Game.Common.MasterEntities;
using Game.Common.Factory;
using MCharacterSecretInfo = Game.Api.Model.PlayerSignIn.MCharacterSecretInfo;
using PlayerItem = Game.Api.Model.PlayerSignIn.PlayerItem;

namespace Game.Main.StoryPage
{
    /// <summary>
    /// 秘密
    /// </summary>
    public class SecretDetailNoWearJacketSecret : MonoBehaviour
    {
        /// <summary>
        /// 关闭父物件的点击
        /// </summary>
        public delegate void CloseParentClick();

        /// <summary>
        /// 上衣图片
        /// </summary>
        public Image jacketImage;

        /// <summary>
        /// 描述
        /// </summary>
        public Text jacketDescription;

        /// <summary>
        /// 拥有标记
        /// </summary>
        public GameObject jacketOwn;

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
        /// 上衣编辑按钮
        /// </summary>
        public Button jacketEditBtn;

        /// <summary>
        /// 关闭父物件的点击
        /// </summary>
        public CloseParentClick closeParentClickHandler;

        /// <summary>
        /// 变数：角色秘密资讯
        /// </summary>
        private MCharacterSecretInfo characterSecretInfo;

        /// <summary>
        /// 变数：上衣素材
        /// </summary>
        private MJacketMaterial mJacketMaterial;

        /// <summary>
        /// 开始回合前初始化。
        /// </summary>
        private void Start()
        {
            // 上衣编辑按钮按下处理程序
            jacketEditBtn.onClick.AddListener(JacketEditBtnClickHandler);
        }

        /// <summary>
        /// 设定资料
        /// </summary>
        /// <param name="characterSecretInfo">角色的秘密资讯</param>
        public void SetData(MCharacterSecretInfo characterSecretInfo)
        {
            // The stored info is kept with the card after SetData; none of this file's handlers
            // read it back.
            this.characterSecretInfo = characterSecretInfo;
            // The material decides which image bundle is used and supplies the title text.
            mJacketMaterial = Game.Common.GlobalData.MasterData.GetMJacketMaterial(characterSecretInfo.m_jacket_material_id);
            // The shop entry is looked up by jacket material id and supplies the currency icons
            // and the formatted price.
            MItemShop mItemShop = Game.Common.GlobalData.MasterData.GetMItemShopByJacketMaterialId(characterSecretInfo.m_jacket_material_id);

            // jacket 类型
            switch (mJacketMaterial.type)
            {
                // 妆容
                case 3:
                    // Type 3 loads from the make bundle. Types other than 1 to 6 match no case,
                    // and jacketImage is left as the prefab set it. Each call attaches another
                    // sprite setter component to this object.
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

            // 玩家物品字典
            Dictionary<int, PlayerItem> playerItem = PlayerDataGetter.GetPlayerItemDictionary();

            // 套装拥有
            bool jacketOwns = false;

            // 遍历玩家物品
            foreach (KeyValuePair<int, PlayerItem> entry in playerItem)
            {
                // Only the item value is examined; keys are ignored.
                PlayerItem item = entry.Value;

                // All three tests must pass: a nonzero jacket id, equal to the secret's, with num
                // above 0. A matching entry with num 0 leaves the owned mark hidden.
                if (item.m_jacket_material_id != 0 &&
                    item.m_jacket_material_id == characterSecretInfo.m_jacket_material_id &&
                    item.num > 0)
                {
                    // One match is enough, so the scan stops. With no match, or an empty
                    // dictionary, jacketOwn is set inactive.
                    jacketOwns = true;
                    break;
                }
            }

            // 夹克设定
            jacketOwn.SetActive(jacketOwns);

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
        /// 上衣编辑按钮按下处理程序
        /// </summary>
        private void JacketEditBtnClickHandler()
        {
            // 播放点击音效
            SoundControll.getInstance().CreateSound("tap", "sound", null);

            //外套编辑
            StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer, true);

            // 关闭父物件的点击
            if (closeParentClickHandler != null)
            {
                // 关闭父物件的点击
                closeParentClickHandler();
            }
        }

        /// <summary>
        /// 启用处理
        /// </summary>
        private void OnEnable()
        {
            // 显示标头
            SceneConstant.sceneContainer.header.Show();
        }

        /// <summary>
        /// 当 Object 被 Destory 前会呼叫在这个 Unity Event Function，与 Awake 呼叫对映。
        /// </summary>
        private void OnDestroy()
        {
            // 上衣编辑按钮按下处理程序
            jacketEditBtn.onClick.RemoveListener(JacketEditBtnClickHandler);
        }
    }
}
