/*
 * Drives a dialog shown when a storage limit is reached, in two modes: package mode, set up by
 * ShowButton then SetData, and album-space mode, set up by ShowButtonAlbumSpace then
 * SetAlbumSpaceData. The Show step picks whether the expand or the buy button is visible, from
 * whether the player owns a matching item (item_type 11 for package, 10 for album space). The Set
 * step fills the texts and wires the expand, buy and set buttons. Each action button opens a
 * follow-up dialog or view and then destroys this dialog, and OnDestroy clears every button
 * listener.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Game.Common.Sound;
using Game.Common.Language;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Factory;
using Game.Common.Api.Model;
using Game.Common.Api.BusinessEntities;
using Game.Common.Scene;
using Game.Common.Data;
using Game.Common.View;
using Game.Main.Item;

namespace Game.Main.Present
{
    public class PackageFull : MonoBehaviour
    {
        public Text titleText;
        public Text mainText;
        public Text descriptionText;
        public Text desText;
        public Text spaceText;
        public Button expandBtn;
        public Button buyBtn;
        public Button setBtn;
        public Button closeBtn;


        /// <summary>
        /// Optional callback for the set button; when assigned, SetPackage calls it instead of
        /// opening the Jacket view and closing ShopJacketDlg.
        /// </summary>
        public delegate void SetAlbumSpaceDelegate();
        public SetAlbumSpaceDelegate setAlbumSpace;


        /// <summary>
        /// When the caller configures the dialog in the frame it is created, Start runs after
        /// SetData, so only the title and the close listener are set here; the other buttons get
        /// listeners from SetData or SetAlbumSpaceData.
        /// </summary>
        void Start()
        {

            titleText.text = LanguageJP.PRESENT_PACKAGEFULL_TITLETEXT;
            closeBtn.onClick.AddListener(CloseDlg);
        }

        private void SetPackageStaticText()
        {
            desText.text = LanguageJP.PRESENT_PACKAGEFULL_DESTEXT;
            // Labels are written only on active buttons, so ShowButton must run before SetData or
            // the visible button keeps its prefab label.
            if (expandBtn.IsActive())
            {
                expandBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_PACKAGEFULL_EXPANDBTNTEXT;
            }
            if (buyBtn.IsActive())
            {
                buyBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_PACKAGEFULL_BUYPACKAGESPACE;
            }
            setBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_PACKAGEFULL_SETBTNTEXT;
        }

        /// <summary>
        /// Chooses jacket-purchase or default wording by isJacketBuy, then fills the count format
        /// with both values, e.g. 200 and 300 become "200" and "300" in its two placeholders.
        /// </summary>
        public void SetData(int nowPackagespace, int allPackagespace, bool isJacketBuy = false)
        {
            if (isJacketBuy)
            {
                mainText.text = LanguageJP.PRESENT_PACKAGEFULL_MAINTEXT_JACKETBUY;
                descriptionText.text = LanguageJP.PRESENT_PACKAGEFULL_DESCRIPTIONTEXT_JACKETBUY;
            }
            else
            {
                mainText.text = LanguageJP.PRESENT_PACKAGEFULL_MAINTEXT;
                descriptionText.text = LanguageJP.PRESENT_PACKAGEFULL_DESCRIPTIONTEXT;
            }
            spaceText.text = string.Format(LanguageJP.PRESENT_PACKAGEFULL_FULL_VALUE, nowPackagespace.ToString(), allPackagespace.ToString());
                

            // Listeners are added on each call and removed only in OnDestroy, so each call adds
            // one more handler per button.
            expandBtn.onClick.AddListener(ExpandPackage);
            buyBtn.onClick.AddListener(BuyPackage);
            setBtn.onClick.AddListener(SetPackage);
            SetPackageStaticText();
        }
        
        public void ShowButton()
        {
            // The expand button replaces the buy button whenever the player holds at least one
            // item of item_type 11; otherwise only buy is offered.
            if (CanExpandPackage())
            {
                expandBtn.gameObject.SetActive(true);
                buyBtn.gameObject.SetActive(false);
            }
            else
            {
                expandBtn.gameObject.SetActive(false);
                buyBtn.gameObject.SetActive(true );
            }
        }

        public void ExpandPackage()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            List<BELPlayerItem> myItems = BELLocalPlayerData.GetBELPlayerItemFromMItem();
            // Opens the item-use dialog for the first owned item of item_type 11 with a positive
            // count; if none is found no dialog opens, but this dialog is still destroyed below.
            foreach (var item in myItems)
            {
                if (item.item_type == 11 && item.num > 0)
                {
                    var obj = GameObjectFactory.Create("Game/Main/Item/Prefab/ItemUseCommonDlg", SceneConstant.UIContainer.transform);
                    var dlg = obj.GetComponentInChildren<ItemUseCommonDlg>();
                    dlg.SetData(item);
                    break;
                }
            }
            Destroy(this.gameObject);
            
        }

        public void BuyPackage()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            var obj = GameObjectFactory.Create("Game/Main/Shop/Prefab/ItemBuy", SceneConstant.UIContainer.transform);
            // ShopJacketDlg is found by its path under UIContainer and closed too, so it does not
            // stay open alongside the item-buy screen.
            if (GameObject.Find("UIContainer/ShopJacketDlg") != null)
            {
                GameObject.Destroy(GameObject.Find("UIContainer/ShopJacketDlg"));
            }
            Destroy(this.gameObject);
        }

        public void SetPackage()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            // A caller-supplied setAlbumSpace takes priority; only without it is the Jacket view
            // pushed as a stacked page and ShopJacketDlg closed.
            if (setAlbumSpace != null)
            {
                setAlbumSpace();
            }
            else
            {
                var jacket = StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer, true);

                if (GameObject.Find("UIContainer/ShopJacketDlg") != null)
                {
                    GameObject.Destroy(GameObject.Find("UIContainer/ShopJacketDlg"));
                }
            }
            
            Destroy(this.gameObject);
        }


        /// <summary>
        /// True as soon as any owned item has item_type 11 and num above zero; an empty list gives
        /// false.
        /// </summary>
        bool CanExpandPackage()
        {
            List<BELPlayerItem> myItems = BELLocalPlayerData.GetBELPlayerItemFromMItem();
            foreach (var item in myItems)
            {
                if (item.item_type ==11 && item.num >0)
                {
                    return true;
                }
            }
            return false;
        }


        //相册筹备数量满
        //相册增加格子
        public void SetAlbumSpaceData(int fullSpace)
        {
            // Album-space mode shows the limit as both the current and the maximum count, e.g.
            // fullSpace 50 fills both placeholders with 50; expand goes to ExpandAlbumSpace while
            // buy and set share the package handlers.
            spaceText.text = string.Format(LanguageJP.PRESENT_PACKAGEFULL_FULL_VALUE, fullSpace, fullSpace);
            expandBtn.onClick.AddListener(ExpandAlbumSpace);
            buyBtn.onClick.AddListener(BuyPackage);
            setBtn.onClick.AddListener(SetPackage);
            SetAlbumSpaceStaticText();
        }

        private void SetAlbumSpaceStaticText()
        {
            // Unlike package mode, mainText is set here along with the static labels, and
            // descriptionText is left unchanged.
            desText.text = LanguageJP.PRESENT_PACKAGEFULL_ALBUMSPACE_DESTEXT;
            mainText.text = LanguageJP.PRESENT_PACKAGEFULL_ALBUMSPACE_MAINTEXT;
            if (expandBtn.IsActive())
            {
                expandBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_PACKAGEFULL_EXPANDBTNTEXT;
            }
            if (buyBtn.IsActive())
            {
                buyBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_PACKAGEFULL_BUYPACKAGESPACE;
            }
            setBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_PACKAGEFULL_ALBUMSPACE_SETBUTTON;
        }

        void ExpandAlbumSpace()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            List<BELPlayerItem> myItems = BELLocalPlayerData.GetBELPlayerItemFromMItem();
            foreach (var item in myItems)
            {
                // Same search as ExpandPackage but for item_type 10; the new dialog's root Image
                // is disabled and isShowBlackBg cleared, so it opens without its dark backing.
                if (item.item_type == 10 && item.num > 0)
                {
                    var obj = GameObjectFactory.Create("Game/Main/Item/Prefab/ItemUseCommonDlg", SceneConstant.UIContainer.transform);
                    Image img = obj.GetComponent<Image>();
                    img.enabled = false;
                    var dlg = obj.GetComponentInChildren<ItemUseCommonDlg>();
                    dlg.SetData(item);
                    dlg.isShowBlackBg = false;
                    
                    break;
                }
            }
            Destroy(this.gameObject);

        }

        public void ShowButtonAlbumSpace()
        {
            if (CanExpandAlbumSpace())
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

        /// <summary>
        /// Same check as CanExpandPackage with item_type 10; ShowButtonAlbumSpace uses it to choose
        /// between expand and buy.
        /// </summary>
        bool CanExpandAlbumSpace()
        {
            List<BELPlayerItem> myItems = BELLocalPlayerData.GetBELPlayerItemFromMItem();
            foreach (var item in myItems)
            {
                if (item.item_type == 10 && item.num > 0)
                {
                    return true;
                }
            }
            return false;
        }



        #region Common

        private void CloseDlg()
        {
            Destroy (this.gameObject);
        }

        void OnDestroy()
        {
            // All four buttons are cleared, including the close button wired in Start, so no
            // handler outlives the dialog.
            expandBtn.onClick.RemoveAllListeners();
            buyBtn.onClick.RemoveAllListeners();
            setBtn.onClick.RemoveAllListeners();
            closeBtn.onClick.RemoveAllListeners();
        }

        #endregion
    }
}
