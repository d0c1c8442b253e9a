/*
 * Builds a composite jacket picture from layered images. Create starts asset-bundle loads for each
 * layer named in a JacketData. The other methods reorder or move the two body images and toggle a
 * backing image. The two switch methods read the bodies' current sibling order or anchored x
 * position and flip it.
 */
using Game.Common.Assetbundle;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Common.MyJacketImage
{
    /// <summary>
    /// ジャケットを作成したらできる写真
    /// </summary>
    public class JacketPhoto : MonoBehaviour
    {
        public Image leftBodyImage;
        public Image leftFaceImage;
        public Image leftMakingImage;

        public Image rightBodyImage;
        public Image rightFaceImage;
        public Image rightMakingImage;

        public Image background;
        public Image logo;
        public Image effect;

        public Image jacketBg;

        /// <summary>
        /// ジャケット画像を作る
        /// </summary>
        /// <param name="jacketData">ジャケットの画像名</param>
        public void Create(JacketData jacketData)
        {
            var faceList = new System.Collections.Generic.List<JacketImageData>
            {
                new JacketImageData(jacketData.leftFaceName , this.leftFaceImage),
                new JacketImageData(jacketData.rightFaceName , this.rightFaceImage),
            };

            var makeList = new System.Collections.Generic.List<JacketImageData>
            {
                new JacketImageData(jacketData.leftMakingName , this.leftMakingImage),
                new JacketImageData(jacketData.rightMakingName , this.rightMakingImage),
            };
            // Each request adds its own AssetBundleSpriteSetter, seven per Create call, and
            // calling Create again adds seven more; faces and makes go as two-item batches, the
            // rest one image at a time.
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.body.ToString(), jacketData.leftBodyName, this.leftBodyImage);
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.body.ToString(), jacketData.rightBodyName, this.rightBodyImage);
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprites(AssetBundleName.face.ToString(), faceList);
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprites(AssetBundleName.make.ToString(), makeList);

            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.background.ToString(), jacketData.backgroundName, this.background);
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.effect.ToString(), jacketData.effectName, this.effect);
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.logo.ToString(), jacketData.logoName, this.logo);
        }


        /// <summary>
        /// ライブの時左側のレイアウトにするか。右側のレイアウトにするか決める
        /// </summary>
        /// <param name="isLeftTop">左側のレイアウトがいい時はtrue</param>
        public void IndexLayout(bool isLeftTop)
        {
            // Later siblings draw on top, so true puts the left body at index 1, above the right
            // one at 0; these indexes also move both to the front of their parent's child list.
            if (isLeftTop)
            {
                this.leftBodyImage.rectTransform.SetSiblingIndex(1);
                this.rightBodyImage.rectTransform.SetSiblingIndex(0);
            }
            else
            {
                this.leftBodyImage.rectTransform.SetSiblingIndex(0);
                this.rightBodyImage.rectTransform.SetSiblingIndex(1);
            }
        }

        public bool IndexLayoutSwitch()
        {
            bool isLeft;
            // A higher left index means the left body is on top, so it is moved behind and true is
            // returned; otherwise the left body goes on top and false is returned.
            if (this.leftBodyImage.rectTransform.GetSiblingIndex() > this.rightBodyImage.rectTransform.GetSiblingIndex())
            {
                this.leftBodyImage.rectTransform.SetSiblingIndex(0);
                this.rightBodyImage.rectTransform.SetSiblingIndex(1);
                isLeft = true;
            }
            else
            {
                this.leftBodyImage.rectTransform.SetSiblingIndex(1);
                this.rightBodyImage.rectTransform.SetSiblingIndex(0);
                isLeft = false;
            }
            return isLeft;
        }

        /// <summary>
        /// 左右の体の位置を入れ替える
        /// </summary>
        /// <param name="leftPosition">左側の位置</param>
        /// <param name="rightPosition">右側の位置</param>
        public bool PositionLayoutSwitch(Vector2 leftPosition, Vector2 rightPosition)
        {
            bool isLeft = false;
            // A larger left x means the bodies are crossed, so they go back to leftPosition and
            // rightPosition and false is returned. Otherwise, including equal x, they are swapped
            // and true is returned. For example, left at -200 and right at 200 end at
            // rightPosition and leftPosition.
            if (this.leftBodyImage.rectTransform.anchoredPosition.x > this.rightBodyImage.rectTransform.anchoredPosition.x)
            {
                this.leftBodyImage.rectTransform.anchoredPosition = leftPosition;
                this.rightBodyImage.rectTransform.anchoredPosition = rightPosition;
                isLeft = false;
            }
            else
            {
                this.leftBodyImage.rectTransform.anchoredPosition = rightPosition;
                this.rightBodyImage.rectTransform.anchoredPosition = leftPosition;
                isLeft = true;
            }
            return isLeft;
        }

        /// <summary>
        /// Only toggles jacketBg's object; the layer images are untouched.
        /// </summary>
        public void ShowJacketBg(bool isShow)
        {
            this.jacketBg.gameObject.SetActive(isShow);
        }
        
    }
}
