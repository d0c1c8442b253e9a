/*
 * Fills a login-bonus popup from one LoginBonus record and closes it on confirm. SetData looks up
 * the reward detail, writes the title, name and description, and then picks one of two image
 * slots. An item reward shows a prefab sprite in resourceImageName. A jacket-material reward shows
 * bonusImageJacket and loads its sprite from the asset bundle that matches the material's type.
 * BonusBtnConfirm plays a sound, runs the optional okBtnClick callback and then destroys the popup
 * object.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Assetbundle;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Sound;
using UnityEngine;
using UnityEngine.UI;


namespace Game.Main.Bonus
{
    public class PlayerLoginBonus : MonoBehaviour
    {
        public Image resourceImageName;
        public Image bonusImageJacket;
        public Text title;
        public Text description;
        public Text bonusName;

        public delegate void OkBtnClickDelegate();

        /// <summary>
        /// Callback run when the confirm button is pressed, just before the popup destroys itself;
        /// it may be left null.
        /// </summary>
        public OkBtnClickDelegate okBtnClick;
        // Use this for initialization
        void Start()
        {

        }

        public void SetData(LoginBonus loginBonus)
        {
            // The reward detail decides which image branch runs. Its item id is checked before its
            // jacket material id, so a detail with both set shows only the item image.
            MRewardDetail mRewardDetail = MasterData.GetRewardDetai(loginBonus.m_reward_id);
            title.text = string.Format(LanguageJP.PRESENT_LOGINBONUS_ITEMDETAIL_TITLE, loginBonus.login_num);
	        bonusName.text = loginBonus.name;
            description.text = loginBonus.description;
            // When both ids are 0, neither image slot is toggled, so both keep the active state
            // the prefab gave them.
            if (mRewardDetail.m_item_id != 0)
            {
                resourceImageName.gameObject.SetActive(true);
                bonusImageJacket.gameObject.SetActive(false);

                resourceImageName.sprite =
                    Util.PrefabImage.Get("Game/Main/Item/Prefab/Image/" + loginBonus.image_resource_name);
            }
            else if (mRewardDetail.m_jacket_material_id != 0)
            {
                resourceImageName.gameObject.SetActive(false);
                bonusImageJacket.gameObject.SetActive(true);
                MJacketMaterial jacketMaterial = MasterData.GetMJacketMaterial(mRewardDetail.m_jacket_material_id);
                // Each material type maps to the asset bundle of the same name. A type outside
                // these six cases leaves the jacket image without a new sprite.
                switch (jacketMaterial.type)
                {
                    case (int) MJacketMaterial.JacketMaterialType.MAKE:
                    {
                        SetItemImage(AssetBundleName.make, jacketMaterial.image_resource_name);
                    }
                        break;

                    case (int) MJacketMaterial.JacketMaterialType.FACE:
                    {
                        SetItemImage(AssetBundleName.face, jacketMaterial.image_resource_name);
                    }
                        break;

                    case (int) MJacketMaterial.JacketMaterialType.BODY:
                    {
                        SetItemImage(AssetBundleName.body, jacketMaterial.image_resource_name);
                    }
                        break;
                    case (int) MJacketMaterial.JacketMaterialType.LOGO:
                    {
                        SetItemImage(AssetBundleName.logo, jacketMaterial.image_resource_name);
                    }
                        break;
                    case (int) MJacketMaterial.JacketMaterialType.EFFECT:
                    {
                        SetItemImage(AssetBundleName.effect, jacketMaterial.image_resource_name);
                    }
                        break;
                    case (int) MJacketMaterial.JacketMaterialType.BACKGROUND:
                    {
                        SetItemImage(AssetBundleName.background, jacketMaterial.image_resource_name);
                    }
                        break;
                }
            }
        }

        /// <summary>
        /// Adds a new AssetBundleSpriteSetter to this object on every call, and it loads the named
        /// sprite from the bundle named by the enum value into bonusImageJacket.
        /// </summary>
        void SetItemImage(AssetBundleName type, string sourcName)
        {
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(type.ToString(), sourcName, bonusImageJacket);
        }

        public void BonusBtnConfirm()
        {
            SoundControll.getInstance().CreateSound("enter","sound");
            if (okBtnClick != null)
            {
                okBtnClick.Invoke();
            }

            // The popup removes itself only after the callback, so the callback still runs while
            // this object exists.
            Destroy(gameObject);
        }
    }
}
