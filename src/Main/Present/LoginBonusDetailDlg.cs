/*
 * Popup showing the details of one login bonus reward. SetData chooses either a plain item image
 * or a jacket material image loaded from an asset bundle, then fills in the title with the login
 * number, plus the name and description. The OK button plays a sound and calls okButtonClick. The
 * popup does not destroy itself, so the owner's callback closes it.
 */
using UnityEngine;
using Game.Common.Assetbundle;
using UnityEngine.UI;
using Game.Common.Sound;
using Game.Common.Scene;

namespace Game.Main.Present
{
    /// <summary>
    /// 登陆bonus详细提示框脚本
    /// </summary>
    public class LoginBonusDetailDlg : MonoBehaviour
    {
        public Image bonusImage;//图片
        /// <summary>
        /// Shown instead of bonusImage when the reward is a jacket material.
        /// </summary>
        public Image bonusImageJacket;//折花图片
        public Text title;//标题
        /// <summary>
        /// This field hides the inherited object name, so this.name in SetData sets the label text,
        /// not the GameObject name.
        /// </summary>
        public Text name;//名称
        public Text description;//说明
        public Button okBtn;//确认按钮


        public delegate void OKButtonClickDelegate();
        /// <summary>
        /// 确认按钮点击函数
        /// </summary>
        public OKButtonClickDelegate okButtonClick;

        // Use this for initialization
        void Start()
        {
            
            this.okBtn.onClick.AddListener(OKButtonOnClickHandler);
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="bonusInfo"></param>
        public void SetData(Game.Common.Api.Model.BELLoginBonusInfo bonusInfo)
        {
            Debuger.Log("image resource name :" + bonusInfo.reward_sourcename);
            // An item id takes priority over a jacket material id. When both are zero, neither
            // image is toggled and the prefab's default state remains.
            if (bonusInfo.rewardDetail.m_item_id != 0)
            {
                this.bonusImage.gameObject.SetActive(true);
                this.bonusImageJacket.gameObject.SetActive(false);
                bonusImage.sprite = Util.PrefabImage.Get("Game/Main/Item/Prefab/Image/" + bonusInfo.reward_sourcename);
            }
            else if (bonusInfo.rewardDetail.m_jacket_material_id != 0)
            {
                this.bonusImage.gameObject.SetActive(false);
                this.bonusImageJacket.gameObject.SetActive(true);
                var mJacketparts = Game.Common.GlobalData.MasterData.GetMJacketMaterial(bonusInfo.rewardDetail.m_jacket_material_id);
                // The material type selects the asset bundle that holds its image. A type not
                // listed here leaves the jacket image without a sprite.
                switch (mJacketparts.type)
                {
                    //  ソーシャルボタンタイプ
                    case (int) EType.special_make:
                        SetItemImage(AssetBundleName.make,mJacketparts.image_resource_name);
                        break;
                    //  顔
                    case (int) EType.special_face:
                        SetItemImage(AssetBundleName.face,mJacketparts.image_resource_name);
                        break;
                    //  体
                    case (int) EType.special_body:
                        SetItemImage(AssetBundleName.body,mJacketparts.image_resource_name);
                        break;
                    //  ロゴ
                    case (int) EType.special_logo:
                        SetItemImage(AssetBundleName.logo,mJacketparts.image_resource_name);
                        break;
                    //  背景エフェクト
                    case (int) EType.special_effect:
                        SetItemImage(AssetBundleName.effect,mJacketparts.image_resource_name);
                        break;
                    //  背景
                    case (int) EType.special_background:
                        SetItemImage(AssetBundleName.background,mJacketparts.image_resource_name);
                        break;
                }
            }
            
            // The localized title is a format string that receives the bonus's login number.
            this.title.text = string.Format(Game.Common.Language.LanguageJP.PRESENT_LOGINBONUS_ITEMDETAIL_TITLE, bonusInfo.login_num);
            this.name.text = bonusInfo.reward_name;
            this.description.text = bonusInfo.reward_description;
        }

        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            // Each call adds a new AssetBundleSpriteSetter component to this object. That
            // component then creates the sprite for the given bundle and resource name into the
            // jacket image.
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(
              type.ToString(), 
              sourcName,
              bonusImageJacket);
        }

        /// <summary>
        /// 确认按钮点击回调
        /// </summary>
        private void OKButtonOnClickHandler()
        {
            Game.Common.Sound.SoundControll.getInstance().CreateSound("enter", "sound");
            // The popup stays open here; closing is left to the callback.
            if (this.okButtonClick != null)
            {
                this.okButtonClick();
            }
        }



        void Update()
        {

        }

        void OnDestroy()
        {
            this.okBtn.onClick.RemoveListener(OKButtonOnClickHandler);
        }
    }
}
