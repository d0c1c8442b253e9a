/*
 * Dialog shown when an item is lacking. Start fills the fixed labels and wires the buttons, and
 * SetData shows the item's name, description and image. The shop button opens the item purchase
 * view under the UI container, and both buttons destroy the dialog afterwards.
 */
using Game.Common.Delegate;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Util;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Game.Common.Factory;

namespace Game.Main.Menu
{
    public class ItemUseLackDlg : MonoBehaviour
    {
        public Text titleText;
        public Image itemImage;
        public Text popupLabel;
        public Text description;
        public Text keepLabel;
        public Text tipMessageText;
        public Button buyItemBtn;
        public Button cancelBtn;

        void Start()
        {
            // Start only writes the fixed labels, so item data set through SetData before Start is
            // not overwritten.
            SetStaticText();

            buyItemBtn.onClick.AddListener(BuyItemBtnOnClickHandler);
            cancelBtn.onClick.AddListener(CancelBtnOnClickHandler);
        }

        private void SetStaticText()
        {
            titleText.text = LanguageJP.PURCHASE_CONFIRM_DLG_TITLE;
            keepLabel.text = LanguageJP.ITEM_OWNTEXT;
            tipMessageText.text = LanguageJP.MENU_SCENARIOSWITCH_ADDSCENARIO_ITEMLACKTEXT;
            buyItemBtn.GetComponentInChildren<Text>().text = LanguageJP.GOTOSHOP;
            cancelBtn.GetComponentInChildren<Text>().text = LanguageJP.NO_BTN;
        }

        public void SetData(MItem mItem)
        {
            popupLabel.text = mItem.name;
            description.text = mItem.description;
            // The image path is the fixed folder plus image_resource_name: "potion" gives
            // Game/Main/Item/Prefab/Image/potion.
            itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + mItem.image_resource_name);
        }

        /// <summary>
        /// ショップ画面へ遷移
        /// </summary>
        private void BuyItemBtnOnClickHandler()
        {
            SoundControll.getInstance().CreateSound("enter", "sound");

            //ショップ画面へ遷移
            GameObject go = GameObjectFactory.Create("Game/Main/Shop/Prefab/ItemBuy", SceneConstant.UIContainer.transform);
            // The purchase view is created first, and then this dialog removes itself.
            Destroy(this.gameObject);
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        private void CancelBtnOnClickHandler()
        {
            SoundControll.getInstance().CreateSound("cancel", "sound");
            Destroy(this.gameObject);
        }
    }
}
