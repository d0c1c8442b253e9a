/*
 * Dialog shown when material space is full. SetData writes the used and total space. ShowButton
 * must be called by the opener, since Start only wires listeners; it offers expand when the player
 * holds item type 11 with a positive count, and buy otherwise. Expand spends one such item through
 * BELAddSpaceLogic, buy opens the item purchase dialog and set opens the jacket page; each of
 * these, and close, destroys the dialog, and buy and set also remove the ShopJacketDlg under
 * UIContainer.
 */
using UnityEngine;
using Game.Common.Api.Model;
using Game.Common.Data;
using UnityEngine.UI;
using Game.Common.Api.BusinessEntities;
using Game.Common.Factory;
using Game.Common.Scene;

namespace Game.Main.Gacha
{
    public class GachaShowPackageFull : MonoBehaviour
    {

        public Text spaceText;
        public Button expandBtn;
        public Button buyBtn;
        public Button setBtn;
        public Button closeBtn;

        // Use this for initialization
        void Start()
        {
            expandBtn.onClick.AddListener(ExpandPackage);
            buyBtn.onClick.AddListener(BuyPackage);
            setBtn.onClick.AddListener(SetPackage);
            closeBtn.onClick.AddListener(CloseDlg);
        }

        /// <summary>
        /// Both counts fill the two arguments of the PRESENT_PACKAGEFULL_FULL_VALUE format string.
        /// </summary>
        public void SetData(int nowPackagespace, int allPackagespace)
        {
            spaceText.text = string.Format(Game.Common.Language.LanguageJP.PRESENT_PACKAGEFULL_FULL_VALUE, nowPackagespace.ToString(), allPackagespace.ToString());
        }

        public void ShowButton()
        {
            // Exactly one of the expand and buy buttons is shown.
            if (CanExpandBackage())
            {
                expandBtn.gameObject.SetActive(true);
                buyBtn.gameObject.SetActive(false);
            }
            else
            {
                expandBtn.gameObject.SetActive(false);
                buyBtn.gameObject.SetActive(true);
            }
        }

        private void CloseDlg()
        {
            global::Game.Common.Sound.SoundControll.getInstance().CreateSound("cancel", "sound");
            GameObject.Destroy(this.gameObject);
        }

        public void ExpandPackage()
        {
            global::Game.Common.Sound.SoundControll.getInstance().CreateSound("tap", "sound");
            System.Collections.Generic.List<BELPlayerItem> belPlayerItemList = BELLocalPlayerData.GetBELPlayerItemFromMItem();

            // Uses the first item of type 11 with a positive count and asks the API to consume one
            // of it. The same test in CanExpandBackage decides whether the expand button shows, so
            // the two must stay in step.
            foreach (BELPlayerItem item in belPlayerItemList)
            {
                if (item.item_type == 11 && item.num > 0)
                {
                    BELAddSpaceLogic addSpaceApiHelper = this.gameObject.AddComponent<BELAddSpaceLogic>();
                    addSpaceApiHelper.itemType = item.item_type;
                    addSpaceApiHelper.num = 1;
                    addSpaceApiHelper.functionDel = new BELGeneralAPILogic.FunctionDel(AddMaterialSpaceSuccessHandler);
                    addSpaceApiHelper.launch = true;
                    break;
                }
            }
            // Closes the dialog whether or not a matching item was found.
            GameObject.Destroy(this.gameObject);
        }

        /// <summary>
        /// Only logs the result of the space request.
        /// </summary>
        private void AddMaterialSpaceSuccessHandler(bool succeed, object obj)
        {
            if (succeed)
            {
                Debug.Log("expand succeed...");
            }
            else
            {
                Debug.Log("expand fail...");
            }
        }

        public void BuyPackage()
        {
            global::Game.Common.Sound.SoundControll.getInstance().CreateSound("tap", "sound");
            GameObject itemBuy = GameObjectFactory.Create("Game/Main/Shop/Prefab/ItemBuy", global::Game.Common.Scene.SceneConstant.UIContainer.transform);
            // Closes the shop jacket dialog at that path along with this one.
            GameObject.Destroy(GameObject.Find("UIContainer/ShopJacketDlg"));
            GameObject.Destroy(this.gameObject);
        }

        public void SetPackage()
        {
            global::Game.Common.Sound.SoundControll.getInstance().CreateSound("tap", "sound");
            StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", global::Game.Common.Scene.SceneConstant.sceneContainer.pageContainer, true);
            GameObject.Destroy(GameObject.Find("UIContainer/ShopJacketDlg"));
            GameObject.Destroy(this.gameObject);
        }

        /// <summary>
        /// True when any player item of type 11 has a positive count.
        /// </summary>
        private bool CanExpandBackage()
        {
            System.Collections.Generic.List<BELPlayerItem> belPlayerItemList = BELLocalPlayerData.GetBELPlayerItemFromMItem();
            foreach (BELPlayerItem item in belPlayerItemList)
            {
                if (item.item_type == 11 && item.num > 0)
                {
                    return true;
                }
            }
            return false;
        }

        void OnDestroy()
        {
            expandBtn.onClick.RemoveListener(ExpandPackage);
            buyBtn.onClick.RemoveListener(BuyPackage);
            setBtn.onClick.RemoveListener(SetPackage);
            closeBtn.onClick.RemoveListener(CloseDlg);
        }
    }
}
