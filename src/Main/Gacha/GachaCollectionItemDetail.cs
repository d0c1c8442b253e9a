/*
 * Fills a detail popup for one gacha collection material. SetData picks the asset bundle for the
 * item picture from the material type and shows the title and formatted points. It also toggles
 * the bonus header, chooses a rarity icon and, for character-limited items, shows that character's
 * name-only badge. The close button plays a cancel sound and destroys the popup, and OnDestroy
 * removes its listener.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Scene;
using Game.Util;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Sound;
using Game.Common.View;
using Game.Common.Assetbundle;

namespace Game.Main.Gacha
{
    public class GachaCollectionItemDetail : MonoBehaviour
    {
        public Image itemImage;
        public Image headImage;
        public Text itemTitle;
        public Text ptValue;
        public Image iconDetailImage;
        public Image onlySuitImage;
        public Button closeBtn;

        private BELGachaCollectionMeterial gachaCollectionMeterial;

        void Start()
        {
            closeBtn.onClick.AddListener(CloseBtnClickHandler);
        }

        public void SetData(BELGachaCollectionMeterial gachaCollectionMeterial)
        {
            this.gachaCollectionMeterial = gachaCollectionMeterial;

            // Type values 1 to 6 each map to one bundle name. Any other type loads no picture and
            // leaves itemImage as the prefab has it.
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

            itemTitle.text = gachaCollectionMeterial.jacketMaterial.title;
            ptValue.text = NumberFormat.NumberThreeSprite(gachaCollectionMeterial.jacketMaterial.jacket_point);

            // The header shows only for bonus materials, which the collection sheet marks by a
            // nonzero m_bonus_scenario_id.
            headImage.gameObject.SetActive(gachaCollectionMeterial.isBonus);

            string detailStr = string.Empty; 

            // Rarity ids 1, 2 and 3 select the N, R and SR detail icons from the jacket image
            // folder.
            if(gachaCollectionMeterial.jacketMaterial.m_jacket_material_rarity_id == 1){
                detailStr = "icon_Detail_N";
            } else if(gachaCollectionMeterial.jacketMaterial.m_jacket_material_rarity_id == 2){
                detailStr = "icon_Detail_R";
            } else if(gachaCollectionMeterial.jacketMaterial.m_jacket_material_rarity_id == 3){
                detailStr = "icon_Detail_SR";
            }

            iconDetailImage.sprite = PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + detailStr);

            // An only_m_character_id of 0 means no restriction. This method never deactivates the
            // badge, so in that case it keeps the prefab's default state.
            if(gachaCollectionMeterial.jacketMaterial.only_m_character_id != 0){
                // The character's image_resource_name is the prefix of the badge sprite name, e.g.
                // a resource name "abc" loads "abc_name_only" from the shop image folder.
                string onlyUseSpriteStr = MasterData.GetMcharacter(gachaCollectionMeterial.jacketMaterial.only_m_character_id).image_resource_name;
                onlySuitImage.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/" + onlyUseSpriteStr + "_name_only");

                onlySuitImage.gameObject.SetActive(true);

                // SetNativeSize gives the badge the sprite's own pixel size instead of the
                // prefab's rect.
                onlySuitImage.SetNativeSize();
            }
        }      

        void SetItemImage(AssetBundleName type, string sourcName)
        {
            // Each call adds a new AssetBundleSpriteSetter to this object and gives it the bundle
            // name, the resource name and the target image.
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(type.ToString(), sourcName, itemImage);
        }

        void CloseBtnClickHandler()
        {
            // The cancel sound plays before Destroy, which removes the popup after the current
            // frame.
            SoundControll.getInstance().CreateSound("cancel", "sound", null);
            Destroy(gameObject);
        }

        void OnDestroy()
        {
            closeBtn.onClick.RemoveListener(CloseBtnClickHandler);
        }
    }
}
