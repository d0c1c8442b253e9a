/*
 * Lists the player's jacket materials that belong to event characters other than the one being
 * edited, sorted by creation time or points, and lets the player sell them. SetData collects the
 * other characters' ids into characterList, then GenerateGrid loads the stored items for those ids
 * and passes them to ItemControllerEventCardPage and InfiniteScrollDoubleRow. Through this page's
 * SetData overload, the controller binds only the press handler, so thumbs here open the sell
 * chain and do not equip. The sale follows the same popup, confirm, sell-component and callback
 * steps as the scene page, and ends by rebuilding the grid from local data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Data;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.GlobalData;
using Game.Common.Scene;
using Game.Common.Popup;
using Game.Main.Jacket;
using Game.Common.Factory;
using Game.Common.Scroll;
using Game.Common.MasterEntities;

namespace  Game.Events.Jacket {

    public class EventStoragePage : GridScroll {

        /// <summary>
        /// Objects destroyed by DestoryObjects whenever a sort toggle switches the order.
        /// </summary>
        private List<GameObject> destroyObjects = new List<GameObject>();

        public Toggle haveBtn;
        public Toggle jpBtn;
        public Text package;

        /// <summary>
        /// Null until a sort toggle fires, so the first on event from either sort toggle always
        /// proceeds.
        /// </summary>
        private Toggle currentTab;
        private SortType sortType;
        private List<BELPlayerItem> playerItemList; //素材列表
        /// <summary>
        /// Ids of the other event characters, appended by GetCharacterListNotCurrent;
        /// GenerateGrid's store query is filtered by these ids.
        /// </summary>
        private List<int> characterList = new List<int>();

        private List<int> jacketInUsingList;
        private List<int> jacketInUsingOriginList; //初始jacketList，用用卖物品时，判定是否置灰
        private BELEventPlayerCharacter eventCharacter;
        private int beforeMoney;
        private int itemWidth = 230;
        /// <summary>
        /// Spacing is 10 here, against 16 on the scene page, with the same item width.
        /// </summary>
        private int itemSpace = 10 ;

        void Start()
        {
            BtnEventRegister();
        }

        /// <summary>
        /// Must run before any toggle or press event. The sort always resets to Default here,
        /// whereas the scene page reads the order from its parent.
        /// </summary>
        public void SetData(BELEventPlayerCharacter eventCharacter, List<int> jacketInUsingList , List<int> jacketInUsingOriginList) {
            this.eventCharacter = eventCharacter;
            this.jacketInUsingList = jacketInUsingList;
            this.jacketInUsingOriginList = jacketInUsingOriginList;
            this.sortType = SortType.Default;

            package.text = string.Format (Common.Language.LanguageJP.JACKET_PACKAGE_SPACE, JacketCharacterData.PackageSpace(), 
                PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num);
            GetCharacterListNotCurrent();
            GenerateGrid();
        }
        //获取只需角色的和效果的素材list
        private void GetCharacterListNotCurrent() {
            var hb = MasterData.characterHb;
            List<int> hashtable = new List<int>();
            // The exclusion list holds only the current character's id.
            hashtable.Add(this.eventCharacter.eventCharacter.id);
            // Example: master ids 1, 2 and 3 with current id 2 add 1 and 3, in the hashtable's
            // enumeration order.
            foreach(DictionaryEntry dic in MasterData.eventCharacterHb){
                MEventCharacter character = dic.Value as MEventCharacter;
                if (! hashtable.Contains (character.id)) {
                    characterList.Add (character.id) ;
                }
            }
        }

        /// <summary>
        /// Only an on event from a toggle other than currentTab re-sorts; GenerateGrid then reloads
        /// the items and sorts them again with the new sortType.
        /// </summary>
        private void HaveBtnClick(bool valueChanged)
        {
            if (!valueChanged || currentTab == haveBtn) return;
            currentTab = haveBtn;
            DestoryObjects();
            sortType = SortType.CreateTime;
            this.playerItemList = SortPlayerItemList.SortPlayerItem(this.playerItemList, sortType);
            GenerateGrid();
        }

        private void JpBtnClick(bool valueChanged)
        {
            if (!valueChanged || currentTab == jpBtn) return;
            currentTab = jpBtn;
            DestoryObjects();
            sortType = SortType.Point;
            this.playerItemList = SortPlayerItemList.SortPlayerItem(this.playerItemList, sortType);
            GenerateGrid();
        }

        //生成面板
        private void GenerateGrid()
        {
            this.playerItemList = SortPlayerItemList.SortPlayerItem(BELLocalPlayerData.GetBELPlayerItemStore(characterList)
                , sortType);
            SetArrowBtn(playerItemList.Count , itemWidth , itemSpace , 3);


            ItemControllerEventCardPage itemController = grid.GetComponent<ItemControllerEventCardPage>();
            // This overload records the storage page, which makes OnUpdateItem bind only the press
            // handler.
            if (itemController != null) itemController.SetData(this, playerItemList, this.jacketInUsingList, this.eventCharacter); 

            var scroll = grid.GetComponent<InfiniteScrollDoubleRow>();
            if (scroll != null) scroll.SetData(playerItemList);
        }

        //弹出卖物品界面
        public void JacketMakingThumbPress(JacketMakingThumb1 jacketMakingThumb1)
        {
            string dlgTitle = Common.Language.LanguageJP.JACKET_SELL_TITLE;
            string templatePath = "Game/Main/Jacket/Prefab/JacketSellPopup";
            List<ConfirmButton> confirmButtonList = new List<ConfirmButton>();
            confirmButtonList.Add(new ConfirmButton(ConfirmButtonType.NoBtn, Common.Language.LanguageJP.CLOSE_BTN));

            GameObject popupObj = PopupDlgController.Popup(dlgTitle, templatePath, confirmButtonList, true);
            var jacketSell = popupObj.GetComponentInChildren<JacketSellPopup>();
            BELPlayerItem playerItem = jacketMakingThumb1.playerItem;
            // justUsed is true only when the serial is in neither the current nor the original
            // in-use list.
            bool justUsed = this.jacketInUsingList.Contains(playerItem.serialNum) || this.jacketInUsingOriginList.Contains(playerItem.serialNum) ? false : true;
            jacketSell.SetData(jacketMakingThumb1.playerItem ,justUsed);
            jacketSell.jacketSellClick = JacketSellClick;
        }

        private void JacketSellClick(BELPlayerItem playerItem)
        {
            // JacketMaterialSellCallBack later looks up UIContainer/JacketSaveDlg to destroy this
            // dialog.
            GameObject obj = GameObjectFactory.Create("Game/Main/Jacket/Prefab/JacketSaveDlg", SceneConstant.UIContainer.transform);
            var jscSave = obj.GetComponent<JacketSaveConfirm>();
            jscSave.SetData(playerItem);
            jscSave.JacketSellConfirm = JacketSellConfirm;
        }

        private void JacketSellConfirm(BELPlayerItem playerItem)
        {
            // Money is read before the request so the completion dialog can show the old and new
            // amounts.
            beforeMoney = PlayerDataGetter.GetPlayer().money;
            // One unit is sold through a component added to this GameObject; launch is set after
            // both callbacks are in place.
            var jacketMaterialSellLogic = gameObject.AddComponent<BELJacketMaterialSellLogic>();
            jacketMaterialSellLogic.playerItem = playerItem;
            jacketMaterialSellLogic.num = 1;
            jacketMaterialSellLogic.functionDel = JacketMaterialSellCallBack;
            jacketMaterialSellLogic.UpdateCallBack = UpdateCallBack;
            jacketMaterialSellLogic.launch = true;
        }

        /// <summary>
        /// Closes the confirm and save dialogs by their paths under UIContainer and shows the
        /// before and after money.
        /// </summary>
        private void JacketMaterialSellCallBack(bool success, object obj)
        {
            int afterMoney = PlayerDataGetter.GetPlayer().money;
            var dlgContent = string.Format(Common.Language.LanguageJP.JACKET_SELL_COMPLETE, Game.Util.StringUtils.NumberFormat(beforeMoney), Game.Util.StringUtils.NumberFormat(afterMoney));

            Destroy(GameObject.Find("UIContainer/ConfirmDlg"));
            Destroy(GameObject.Find("UIContainer/JacketSaveDlg"));
            string dlgTitle = Common.Language.LanguageJP.JACKET_SELL_COMPLETE_TITLE;
            string templatePath = "Game/Main/Jacket/Prefab/JacketSellCompletePopup";
            List<ConfirmButton> confirmButtonList = new List<ConfirmButton>();
            confirmButtonList.Add(new ConfirmButton(ConfirmButtonType.YesBtn, Common.Language.LanguageJP.OK_BTN));

            GameObject popupObj = PopupDlgController.Popup(dlgTitle, templatePath, confirmButtonList, true);

            var jacketSell = popupObj.GetComponentInChildren<JacketSellCompletePopup>();
            jacketSell.SetText(dlgContent);
        }

        /// <summary>
        /// Unlike the scene page, it does not edit playerItemList; GenerateGrid rebuilds that list
        /// from local data after the item is removed from serialBELPlayerItemList.
        /// </summary>
        private void UpdateCallBack(BELPlayerItem playerItem)
        {
            BELLocalPlayerData.serialBELPlayerItemList.Remove(playerItem);
            package.text = string.Format(Common.Language.LanguageJP.JACKET_PACKAGE_SPACE, JacketCharacterData.PackageSpace(), PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num);
            GenerateGrid();
        }

        /// <summary>
        /// Registers only the sort toggles and the page arrows, since this page has no kind tabs.
        /// </summary>
        private void BtnEventRegister()
        {
            haveBtn.onValueChanged.AddListener(HaveBtnClick);
            jpBtn.onValueChanged.AddListener(JpBtnClick);

            leftArrow.onClick.AddListener (LeftArrowClicked);
            rightArrow.onClick.AddListener (RightArrowClicked);
        }

        /// <summary>
        /// Destroys each listed object; the entries stay in the list.
        /// </summary>
        private void DestoryObjects()
        {
            foreach (GameObject item in destroyObjects)
            {
                Destroy(item);
            }
        }

    }
}
