using UnityEngine;
using UnityEngine.UI;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Util;
using Game.Common.Factory;
using Game.Common.Assetbundle;
using UnityEngine.EventSystems;

namespace Game.Main.Gacha
{
    /// <summary>
    /// One cell of the collection grid. SetData chooses the SR or R frame sprite from isSuperRare
    /// and loads the item picture from the asset bundle that matches the material type. It also
    /// shows the cover image over items the player does not own. Clicking the cell opens a
    /// GachaCollectionItemDetail popup with the same material under the UI container. The grid
    /// builders set isSuperRare before calling SetData.
    /// </summary>
    public class GachaCollectionSheetItem : MonoBehaviour, IPointerClickHandler
    {
        public Image itemImage;
        public Image itemCover;

        /// <summary>
        /// Read only inside SetData, so a change made after SetData does not alter the frame.
        /// </summary>
        [HideInInspector]
        public bool isSuperRare;

        private BELGachaCollectionMeterial gachaCollectionMeterial;

        void Start()
        {
        }

        public void SetData(BELGachaCollectionMeterial gachaCollectionMeterial)
        {
            this.gachaCollectionMeterial = gachaCollectionMeterial;

            if(isSuperRare){
                gameObject.GetComponent<Image>().sprite = PrefabImage.Get("Game/Main/Gacha/Prefab/Image/frame_CS_SR");
            } else {
                gameObject.GetComponent<Image>().sprite = PrefabImage.Get("Game/Main/Gacha/Prefab/Image/frame_CS_R");
            }

            // Uses the same type-to-bundle mapping as GachaCollectionItemDetail. Types outside 1
            // to 6 load nothing.
            switch (gachaCollectionMeterial.jacketMaterial.type)
            {
                case 5:
                    SetItemImage(AssetBundleName.body, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
                case 4:
                    SetItemImage(AssetBundleName.face, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
                case 3:
                    SetItemImage(AssetBundleName.make, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
                case 6:
                    SetItemImage(AssetBundleName.background, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
                case 2:
                    SetItemImage(AssetBundleName.effect, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
                case 1:
                    SetItemImage(AssetBundleName.logo, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
            }

            // The cover hides items the player does not own, and owned items show uncovered.
            itemCover.gameObject.SetActive(!gachaCollectionMeterial.isOwn);
        }

        void SetItemImage(AssetBundleName type, string sourcName)
        {
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(type.ToString(), sourcName, itemImage);
        }

        public void OnPointerClick (PointerEventData eventData)
        {
            // Each click creates a new popup. Its parent is the shared UI container, not this
            // grid.
            var gachaCollectionItemDetailGo = GameObjectFactory.Create ("Game/Main/Gacha/Prefab/GachaCollectionItemDetail", SceneConstant.UIContainer.transform);
            var gachaCollectionItemDetailScript = gachaCollectionItemDetailGo.GetComponent<GachaCollectionItemDetail>();
            gachaCollectionItemDetailScript.SetData(gachaCollectionMeterial);
        }
    }
}
