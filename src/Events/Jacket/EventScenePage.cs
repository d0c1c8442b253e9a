/*
 * Shows the current event character's jacket materials of one kind (effect, background or logo) in
 * a paged double-row scroll, and lets the player equip, unequip and sell them. SetData must run
 * first. It takes the character and the caller's in-use serial lists, and it reads the kind and
 * sort order stored on the parent EventJacketEdit. GenerateGrid then reloads the items from
 * BELLocalPlayerData, sorts them, and hands them to ItemControllerEventCardPage and
 * InfiniteScrollDoubleRow. Thumb taps come back through JacketMakingThumbClick, which edits the
 * character's serial fields and jacketInUsingList in place, so the caller sees the changes. A long
 * press starts a chain of popup, confirm dialog and sell component, and its callbacks remove the
 * sold item and rebuild the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Data;
using Game.Common.Api.Model;
using Game.Common.GlobalData;
using Game.Common.Scene;
using Game.Common.Popup;
using Game.Main.Jacket;
using Game.Common.Scroll;
using Game.Common.Factory;

namespace  Game.Events.Jacket {

    public class EventScenePage : GridScroll {

        /// <summary>
        /// Objects destroyed by DestoryObjects whenever a sort toggle switches the order.
        /// </summary>
        private List<GameObject> destroyObjects = new List<GameObject>();

        /// <summary>
        /// An ItemType value of 0 counts as unset and is replaced with effect in SetData; each
        /// kind-tab change is also copied to eventJacketEdit.itemType.
        /// </summary>
        [HideInInspector]
        public ItemType itemType ;  //页码判定.效果，活动；通过翻页按钮修改值。
        /// <summary>
        /// Character being edited; JacketMakingThumbClick writes its bgSerialNum, effectSerialNum
        /// and logoSerialNum, and clears its material fields, directly on this object.
        /// </summary>
        private BELEventPlayerCharacter eventPlayerCharacter;
        /// <summary>
        /// Caller's list of in-use serial numbers, shared by reference; equip and unequip add and
        /// remove serials here, and every thumb's SetData receives it.
        /// </summary>
        private List<int> jacketInUsingList;
        private List<int> jacketInUsingOriginList; //初始jacketList，用用卖物品时，判定是否置灰

        private List<BELPlayerItem> playerItemList; //素材列表
        private SortType sortType; //排序方式

        public Toggle effectToggle;
        public Toggle bgToggle;
        public Toggle logoToggle;
        /// <summary>
        /// Single field shared by the kind tabs and the sort tabs; each handler returns early when
        /// the sender equals it, so an on event for the tab already recorded here does nothing.
        /// </summary>
        private Toggle currentTab;

        public Toggle haveBtn;
        public Toggle jpBtn;
        public Text package;

        /// <summary>
        /// Money read just before a sale so the completion dialog can show the old and new amounts.
        /// </summary>
        private int beforeMoney;
        /// <summary>
        /// Width and gap are passed to GridScroll's SetArrowBtn along with the item count and 3.
        /// </summary>
        private int itemWidth = 230 ;
        private int itemSpace = 16;

        /// <summary>
        /// Parent component that keeps itemType and sortType; SetData reads the sort from it and
        /// the tab handlers write both back to it.
        /// </summary>
        private EventJacketEdit eventJacketEdit;

        void Start()
        {
            // Listeners are attached only here, so toggle changes made before Start runs call no
            // handler.
            BtnEventRegister();
        }
        //注册button事件
        private void BtnEventRegister()
        {
            haveBtn.onValueChanged.AddListener(HaveBtnClick);
            jpBtn.onValueChanged.AddListener(JpBtnClick);

            effectToggle.onValueChanged.AddListener(EffectToggleClick);
            bgToggle.onValueChanged.AddListener(BgToggleClick);
            logoToggle.onValueChanged.AddListener(LogoToggleClick);
            // leftArrow, rightArrow and their handlers come from the GridScroll base class.
            leftArrow.onClick.AddListener(LeftArrowClicked);
            rightArrow.onClick.AddListener(RightArrowClicked);

        }

        /// <summary>
        /// Entry point; the toggle and thumb handlers rely on eventPlayerCharacter, eventJacketEdit
        /// and the lists stored here.
        /// </summary>
        public void SetData(BELEventPlayerCharacter eventPlayerCharacter, List<int> jacketInUsingList, List<int> jacketInUsingOriginList) {
            this.eventPlayerCharacter = eventPlayerCharacter ;
            this.jacketInUsingList = jacketInUsingList ;
            this.jacketInUsingOriginList = jacketInUsingOriginList ;
            // The first open shows effects; later calls keep the kind chosen last.
            this.itemType = this.itemType == 0 ? ItemType.effect : this.itemType ;
            // Searches this object and its ancestors; the lines below assume a parent
            // EventJacketEdit is found.
            this.eventJacketEdit = this.GetComponentInParent<EventJacketEdit>();

            // If listeners are attached and the matching toggle was off, turning it on runs its
            // click handler, which sees the previous currentTab and so rebuilds the grid.
            OpenTabOn();
            // Both branches yield eventJacketEdit.sortType, so the page reopens with the parent's
            // stored order.
            this.sortType = this.eventJacketEdit.sortType == 0 ? 0 : this.eventJacketEdit.sortType;
            package.text = string.Format(Game.Common.Language.LanguageJP.JACKET_PACKAGE_SPACE, JacketCharacterData.PackageSpace(), PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num);
            // Set before OpenSortToggle so that turning haveBtn on there is ignored by
            // HaveBtnClick. For a Point sort, jpBtn going on runs JpBtnClick, because currentTab
            // is still haveBtn, and that call re-sorts and rebuilds the grid.
            currentTab = haveBtn;
            // Uses the sortType already taken from the parent.
            GenerateGrid();
            OpenSortToggle();
        }
        //根据页码打开页面
        private void OpenTabOn(){

            switch (this.itemType)
            {
                case ItemType.effect:
                    effectToggle.isOn = true;
                    break;
                case ItemType.background:
                    bgToggle.isOn = true;
                    break;
                case ItemType.logo:
                    logoToggle.isOn = true;
                    break;
            }

        }

        /// <summary>
        /// Default and CreateTime both select the have tab; any other sort type leaves the toggles
        /// and currentTab unchanged.
        /// </summary>
        private void OpenSortToggle() {
            switch(this.sortType){
                case SortType.Default:
                case SortType.CreateTime:
                    haveBtn.isOn = true;
                    currentTab = haveBtn;
                    break;
                case SortType.Point:
                    jpBtn.isOn = true;
                    currentTab = jpBtn;
                    break;
                default:
                    break;
        }
        }
        /// <summary>
        /// Toggles report both on and off events; only an on event for a tab other than currentTab
        /// switches the kind, stores it on the parent and rebuilds the grid. BgToggleClick and
        /// LogoToggleClick follow the same steps.
        /// </summary>
        private void EffectToggleClick(bool valueChanged)
        {
            if (!valueChanged || currentTab == effectToggle) return;
            this.itemType = ItemType.effect;
            this.eventJacketEdit.itemType = this.itemType;
            currentTab = effectToggle;
            GenerateGrid();
        }

        private void BgToggleClick(bool valueChanged)
        {
            if (!valueChanged || currentTab == bgToggle) return;
            this.itemType = ItemType.background;
            this.eventJacketEdit.itemType = this.itemType;
            currentTab = bgToggle;
            GenerateGrid();
        }

        private void LogoToggleClick(bool valueChanged)
        {
            if (!valueChanged || currentTab == logoToggle) return;
            this.itemType = ItemType.logo;
            this.eventJacketEdit.itemType = this.itemType;
            currentTab = logoToggle;
            GenerateGrid();
        }
        //时间排序
        private void HaveBtnClick(bool valueChanged)
        {
            if (!valueChanged || currentTab == haveBtn) return;
            currentTab = haveBtn;
            // The list is sorted here and again inside GenerateGrid, which re-reads the items from
            // local data, so the grid shows the GenerateGrid result.
            DestoryObjects();
            sortType = SortType.CreateTime;
            // Written back because SetData reads the parent's sortType the next time the page
            // opens.
            this.eventJacketEdit.sortType = this.sortType;

            this.playerItemList = SortPlayerItemList.SortPlayerItem(this.playerItemList, sortType);
            GenerateGrid();
        }
        //获得点数排序
        private void JpBtnClick(bool valueChanged)
        {
            if (!valueChanged || currentTab == jpBtn) return;
            currentTab = jpBtn;
            DestoryObjects();
            sortType = SortType.Point;
            this.eventJacketEdit.sortType = this.sortType;
            this.playerItemList = SortPlayerItemList.SortPlayerItem(this.playerItemList, sortType);
            GenerateGrid();
        }

        //生成背景面板
        private void GenerateGrid()
        {
            this.playerItemList = SortPlayerItemList.SortPlayerItem(BELLocalPlayerData.GetBELPlayerItemWrapperListByType((int)this.itemType , this.eventPlayerCharacter.eventCharacter.id)
               , sortType);
            // Example: 12 items with width 230, spacing 16 and 3 go to GridScroll's arrow setup.
            SetArrowBtn(playerItemList.Count, itemWidth, itemSpace, 3);

            ItemControllerEventCardPage itemController = grid.GetComponent<ItemControllerEventCardPage>();
            // Either component may be absent from grid; a missing one is skipped.
            if (itemController != null) itemController.SetData(this, playerItemList, this.jacketInUsingList , this.eventPlayerCharacter); 

            var scroll = grid.GetComponent<InfiniteScrollDoubleRow>();
            if (scroll != null) scroll.SetData(playerItemList);
        }

        //设置背景
        public void JacketMakingThumbClick(JacketMakingThumb1 jacketMakingThumb1)
        {
            BELPlayerItem playerItem = jacketMakingThumb1.playerItem;
            ItemType itemType = (ItemType)playerItem.item_type ;
            GameObject replaceObj = null;
            GameObject currentObj = null;
            // If canCancle is set, the tapped thumb is the equipped one for its kind, so the tap
            // unequips it. Otherwise the tap equips it and unequips the item previously equipped
            // for that kind.
            if (jacketMakingThumb1.canCancle)
            {
                switch (itemType)
                {
                    case ItemType.background:
                        // Serial 0 stands for no material equipped in that slot, which matches the
                        // != 0 checks in the equip branch.
                        this.eventPlayerCharacter.bgSerialNum = 0;
                        this.eventPlayerCharacter.backgroundJacketMaterial = null;
                        break;
                    case ItemType.effect:
                        this.eventPlayerCharacter.effectSerialNum = 0;
                        this.eventPlayerCharacter.effectJacketMaterial = null;
                        break;
                    case ItemType.logo:
                        this.eventPlayerCharacter.logoSerialNum = 0;
                        this.eventPlayerCharacter.logoJacketMaterial = null;
                        break;
                }
                this.jacketInUsingList.Remove(playerItem.serialNum);
                // The tapped row is found by the name OnUpdateItem gives it, jacketMakingThumb_
                // followed by the serial, and is redrawn with the updated in-use list.
                currentObj = grid.transform.Find("jacketMakingThumb_" + playerItem.serialNum).gameObject;
                jacketMakingThumb1.canCancle = false;
                currentObj.GetComponent<JacketMakingThumb1>().SetData(playerItem, jacketInUsingList, null , null , this.eventPlayerCharacter);
            }
            else
            {
                // Keeps the previously equipped serial, or 0 if none, so it can still be dropped
                // from jacketInUsingList when its row is not under grid.
                int oldSerialNum = 0 ;
                switch (itemType)
                {
                    case ItemType.background:
                        oldSerialNum = this.eventPlayerCharacter.bgSerialNum ;
                        // The old row is looked up only if something was equipped and a row with
                        // that name exists under grid; otherwise currentObj stays null.
                        if (this.eventPlayerCharacter.bgSerialNum != 0 && grid.transform.Find("jacketMakingThumb_" + this.eventPlayerCharacter.bgSerialNum ) != null)
                        {
                            currentObj = grid.transform.Find("jacketMakingThumb_" + this.eventPlayerCharacter.bgSerialNum).gameObject;
                        }
                        this.eventPlayerCharacter.bgSerialNum = playerItem.serialNum;
                        break;
                    case ItemType.effect:
                        oldSerialNum = this.eventPlayerCharacter.effectSerialNum ;
                        if (this.eventPlayerCharacter.effectSerialNum != 0 && grid.transform.Find("jacketMakingThumb_" + this.eventPlayerCharacter.effectSerialNum) != null)
                        {
                            currentObj = grid.transform.Find("jacketMakingThumb_" + this.eventPlayerCharacter.effectSerialNum).gameObject;
                        }
                        this.eventPlayerCharacter.effectSerialNum = playerItem.serialNum;
                        break;
                    case ItemType.logo:
                        oldSerialNum = this.eventPlayerCharacter.logoSerialNum ;
                        if (this.eventPlayerCharacter.logoSerialNum != 0 && grid.transform.Find("jacketMakingThumb_" + this.eventPlayerCharacter.logoSerialNum) != null)
                        {
                            currentObj = grid.transform.Find("jacketMakingThumb_" + this.eventPlayerCharacter.logoSerialNum).gameObject;
                        }
                        this.eventPlayerCharacter.logoSerialNum = playerItem.serialNum;
                        break;
                }
                jacketMakingThumb1.canCancle = true;
                // Added before the redraw so the tapped thumb's SetData sees its own serial as in
                // use.
                jacketInUsingList.Add(playerItem.serialNum);

                jacketMakingThumb1.SetData(playerItem, jacketInUsingList, null, null, this.eventPlayerCharacter);

                // Example: bgSerialNum 12, tap serial 30. oldSerialNum becomes 12 and bgSerialNum
                // 30, and 30 is added to the list. If row jacketMakingThumb_12 exists, it loses
                // canCancle, 12 is removed and the row is redrawn; if not, the else branch removes
                // 12.
                if (null != currentObj)
                {
                    JacketMakingThumb1 currentJMT = currentObj.GetComponent<JacketMakingThumb1>();
                    currentJMT.canCancle = false;
                    jacketInUsingList.Remove(currentJMT.playerItem.serialNum);
                    currentJMT.SetData(currentJMT.playerItem, jacketInUsingList, null, null, this.eventPlayerCharacter);
                }
                else {
                    // When nothing was equipped, oldSerialNum is 0, and this removes nothing
                    // unless 0 is in the list; List.Remove drops only the first match.
                    jacketInUsingList.Remove(oldSerialNum);
                }

            }
        }
        //弹出卖物品窗口
        public void JacketMakingThumbPress(JacketMakingThumb1 jacketMakingThumb1)
        {
            string dlgTitle = Common.Language.LanguageJP.JACKET_SELL_TITLE;
            string templatePath = "Game/Main/Jacket/Prefab/JacketSellPopup";
            List<ConfirmButton> confirmButtonList = new List<ConfirmButton>();
            confirmButtonList.Add(new ConfirmButton(ConfirmButtonType.NoBtn, Common.Language.LanguageJP.CLOSE_BTN));

            // The popup has only a close button; the sale continues only through the popup's
            // jacketSellClick callback, set below.
            GameObject popupObj = PopupDlgController.Popup(dlgTitle, templatePath, confirmButtonList, true);
            var jacketSell = popupObj.GetComponentInChildren<JacketSellPopup>();
            BELPlayerItem playerItem = jacketMakingThumb1.playerItem;
            // justUsed is true only when the serial is in neither the current nor the original
            // in-use list. For example, a serial equipped during this session sits in
            // jacketInUsingList, so it gives false.
            bool justUsed = this.jacketInUsingList.Contains(playerItem.serialNum) || this.jacketInUsingOriginList.Contains(playerItem.serialNum) ? false : true;
            jacketSell.SetData(jacketMakingThumb1.playerItem ,justUsed);
            jacketSell.jacketSellClick = JacketSellClick;
        }

        //弹出确认卖物品确认窗口
        private void JacketSellClick(BELPlayerItem playerItem)
        {
            // JacketMaterialSellCallBack later looks up UIContainer/JacketSaveDlg to destroy this
            // dialog.
            GameObject obj = GameObjectFactory.Create("Game/Main/Jacket/Prefab/JacketSaveDlg", SceneConstant.UIContainer.transform);
            var jscSave = obj.GetComponent<JacketSaveConfirm>();
            jscSave.SetData(playerItem);
            jscSave.JacketSellConfirm = JacketSellConfirm;
        }
        //点击确认按钮后卖物品
        private void JacketSellConfirm(BELPlayerItem playerItem)
        {
            beforeMoney = PlayerDataGetter.GetPlayer().money;
            // The sale runs through a component added to this GameObject and sells one unit;
            // launch is set last, after both callbacks are assigned.
            var jacketMaterialSellLogic = gameObject.AddComponent<Common.Api.BusinessEntities.BELJacketMaterialSellLogic>();
            jacketMaterialSellLogic.playerItem = playerItem;
            jacketMaterialSellLogic.num = 1;
            jacketMaterialSellLogic.functionDel = JacketMaterialSellCallBack;
            jacketMaterialSellLogic.UpdateCallBack = UpdateCallBack;
            jacketMaterialSellLogic.launch = true;
        }

        /// <summary>
        /// After the sell logic reports back, it closes the confirm and save dialogs by their paths
        /// under UIContainer. It then opens a completion popup that shows beforeMoney and the
        /// current money, both formatted with NumberFormat.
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
        /// Removes the sold item from the global local list and from this page's list, and
        /// refreshes the capacity text. GenerateGrid then reloads the items from local data.
        /// </summary>
        private void UpdateCallBack(BELPlayerItem playerItem)
        {
            BELLocalPlayerData.serialBELPlayerItemList.Remove(playerItem);
            this.playerItemList.Remove(playerItem);
            package.text = string.Format(Common.Language.LanguageJP.JACKET_PACKAGE_SPACE, JacketCharacterData.PackageSpace(), PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num);
            GenerateGrid();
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
