/*
 * Renders one jacket from a JacketData by loading six layered sprites (body, face, making,
 * background, effect and logo) from their matching asset bundles into their Image slots. It can
 * also toggle a backing frame; EventJacketPicture calls ShowJacketBg(true) on a cloned jacket
 * before passing it to the album dialog.
 */
using Game.Common.Assetbundle;
using Game.Common.Factory;
using Game.Common.MyJacketImage;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Album;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Events.Jacket
{
    public class EventJacketPhoto : MonoBehaviour
    {
        public Image bodyImage;
        public Image faceImage;
        public Image makingImage;
        public Image backgroudImage;
        public Image effectImage;
        public Image logoImage;
        public Image jacketBg;

        private void Start()
        {

        }

        public void Create(JacketData jacketData)
        {
            // Each layer gets its own AssetBundleSpriteSetter added to this object, so every call
            // to Create adds six components. Each setter loads its sprite name from the bundle
            // named by its AssetBundleName value into its Image.
            AssetBundleSpriteSetter bodySpriteSetter = gameObject.AddComponent<AssetBundleSpriteSetter>();
            // Only the left body, face and making names from JacketData are used here.
            bodySpriteSetter.CreateSprite(AssetBundleName.body.ToString(), jacketData.leftBodyName, bodyImage);

            AssetBundleSpriteSetter faceSpriteSetter = gameObject.AddComponent<AssetBundleSpriteSetter>();
            faceSpriteSetter.CreateSprite(AssetBundleName.face.ToString(), jacketData.leftFaceName, faceImage);

            AssetBundleSpriteSetter makeSpriteSetter = gameObject.AddComponent<AssetBundleSpriteSetter>();
            makeSpriteSetter.CreateSprite(AssetBundleName.make.ToString(), jacketData.leftMakingName, makingImage);


            AssetBundleSpriteSetter backgroundSpriteSetter = gameObject.AddComponent<AssetBundleSpriteSetter>();
            backgroundSpriteSetter.CreateSprite(AssetBundleName.background.ToString(), jacketData.backgroundName, backgroudImage);

            AssetBundleSpriteSetter effectSpriteSetter = gameObject.AddComponent<AssetBundleSpriteSetter>();
            effectSpriteSetter.CreateSprite(AssetBundleName.effect.ToString(), jacketData.effectName, effectImage);

            AssetBundleSpriteSetter logoSpriteSetter = gameObject.AddComponent<AssetBundleSpriteSetter>();
            logoSpriteSetter.CreateSprite(AssetBundleName.logo.ToString(), jacketData.logoName, logoImage);

        }

        public void ShowJacketBg(bool isShow)
        {
            jacketBg.gameObject.SetActive(isShow);
        }
    }


}
