/*
 * Detail popup for a jacket item that can be sold. SetData fills in the title, jacket point,
 * formatted price, rarity icon and item image. For items tied to a character it also shows the
 * exclusive marker and the character icon. SellClickHandler plays a sound, passes the stored item
 * to jacketSellClick and destroys destroyTarget when one is set.
 */
using Game.Common.Api.Model;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Assetbundle;
using Game.Common.Factory;
using Game.Common.Sound;

namespace Game.Common.Popup
{
	public class JacketSellPopup : MonoBehaviour
	{
		public delegate void JacketSellDelegate(BELPlayerItem playerItem);
        public delegate void JacketSellClicked();
        private BELPlayerItem playerItem;
        private bool canSell;
        public GameObject diableBtn;
        public Image rarityIcon;
        public GameObject exclusive;
        public Text jacketPoint;
        public Text price;
        public Image playerItemImage;
        public Image specialUse;
        public Text jacketDesc;

		public JacketSellDelegate jacketSellClick;
        public JacketSellClicked JackeSellHandler;
        private GameObject destroyTarget;

		public void SellClickHandler(){
            SoundControll.getInstance ().CreateSound ("enter");

            if (null != this.jacketSellClick) {
                this.jacketSellClick (this.playerItem);
            }

            // The item callback has already run at this point; destroyTarget is only destroyed
            // when it is set.
            if (null != destroyTarget) {
                Destroy (destroyTarget);
            }
		}

		public void SetData(BELPlayerItem playerItem,bool canSell = true){
			this.playerItem = playerItem;
			this.canSell = canSell;
            // The disabled-button overlay is active exactly when selling is not allowed.
            this.diableBtn.SetActive(!canSell);
            bool useExisive = (playerItem.character == null) ? false : true;
            this.exclusive.SetActive(useExisive);
            this.jacketDesc.text = playerItem.jacketMaterial.title;
			this.jacketPoint.text = playerItem.jacketMaterial.jacket_point.ToString();
			this.price.text = Game.Util.StringUtils.NumberFormat(playerItem.jacketMaterial.sell_price).ToString();
            string raritySprite = string.Empty;
            string assetBundleName = string.Empty;
			// rarity_num 1, 2 and 3 map to the N, R and SR icons; any other value leaves
			// raritySprite empty.
			if(1 == playerItem.jacketMaterialRarity.rarity_num){
				raritySprite = "icon_Detail_N";
			}
			else if(2 == playerItem.jacketMaterialRarity.rarity_num){
				raritySprite = "icon_Detail_R";
			}
			else if(3 == playerItem.jacketMaterialRarity.rarity_num){
				raritySprite = "icon_Detail_SR";
			}

			// item_type picks the asset bundle for the item image: 1 logo, 2 effect, 3 make, 4
			// face, 5 body, 6 background. Any other value leaves the name empty.
			if (5 == playerItem.item_type) {
                assetBundleName = AssetBundleName.body.ToString ();
			} else if (4 == playerItem.item_type) {
                assetBundleName = AssetBundleName.face.ToString ();
			} else if (3 == playerItem.item_type) {
                assetBundleName = AssetBundleName.make.ToString ();
			} else if (1 == playerItem.item_type) {
                assetBundleName = AssetBundleName.logo.ToString ();
			} else if (2 == playerItem.item_type) {
                assetBundleName = AssetBundleName.effect.ToString ();
            }else if (6 == playerItem.item_type) {
                assetBundleName = AssetBundleName.background.ToString ();
            }
 
            rarityIcon.sprite = Game.Util.PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + raritySprite);
            rarityIcon.SetNativeSize();
            this.gameObject.AddComponent <AssetBundleSpriteSetter> ().CreateSprite (assetBundleName, playerItem.jacketMaterial.image_resource_name, this.playerItemImage);
            if(null != playerItem.character)
            {
                // The icon path is the character's image_resource_name with _icon_only appended,
                // taken from the jacket prefab image folder.
                specialUse.sprite = Game.Util.PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + playerItem.character.image_resource_name + "_icon_only");
                specialUse.SetNativeSize();
            }
		}
    }
}
