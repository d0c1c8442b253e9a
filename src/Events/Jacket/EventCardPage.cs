/*
 * Drives the card grid of a jacket editing screen for one event character. It lists the player's
 * items of the chosen kind (body, face or making), sorted by creation time or points, and lets the
 * player put items on, take them off or sell them. SetData copies the category and sort from the
 * parent EventJacketEdit and builds the grid, and each of the five toggles writes its choice back
 * to that parent before rebuilding. Putting items on or off changes the shared in-use serial list
 * and the character's slot serials in place. Selling runs through two dialogs and a sell-logic
 * component whose callbacks drop the item and rebuild the grid.
 */
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.Main.Jacket;
using Game.Util;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Events.Jacket
{
    /// <summary>
    /// 卡片页
    /// </summary>
    public class EventCardPage : GridScroll
    {
        /// <summary>
        /// Items shown in the grid. GenerateGrid replaces this list on every rebuild with a fresh
        /// sorted copy from local player data, and for face items keeps only those that pass
        /// FaceFavorPointFilter.
        /// </summary>
        private List<BELPlayerItem> playerItemList = new List<BELPlayerItem>();

        /// <summary>
        /// The character being dressed. JacketMakingThumbClick overwrites its slot serials and
        /// jacket materials in place.
        /// </summary>
        private BELEventPlayerCharacter eventPlayerCharacter;
        /// <summary>
        /// Serials currently worn, held by reference from SetData, so every Add and Remove here
        /// also changes the caller's list. It also decides which items cannot be sold.
        /// </summary>
        private List<int> jacketInUsingList = null;

        /// <summary>
        /// 使用中物品id(买卖卡片弹出页面使用)
        /// </summary>
        private List<int> jacketInUsingOriginList = null;

        /// <summary>
        /// Category whose items fill the grid. SetData maps a pose category to body before storing
        /// it.
        /// </summary>
        [HideInInspector]
        public ItemType itemType;

        /// <summary>
        /// Last toggle acted on, shared by the category toggles and the sort toggles. A handler
        /// does nothing when its own toggle was the last one chosen, so switching from bodyToggle
        /// to haveBtn still passes the check.
        /// </summary>
        private Toggle currentTab;
        private SortType sortType;
        /// <summary>
        /// Money read just before a sale, kept so the sell callback can show the amounts before and
        /// after.
        /// </summary>
        private int beforeMoney;

        private List<GameObject> destroyObjects = new List<GameObject>();

        /// <summary>
        /// Cell width and gap, passed to SetArrowBtn together with the item count.
        /// </summary>
        private int itemWidth = 230;
        private int itemSpace = 16;
        private BELPlayerItem currentSelectItem;
        /// <summary>
        /// Parent editor that stores the chosen category and sort so they outlast this page. It is
        /// looked up in SetData, so every toggle handler needs SetData to have run first.
        /// </summary>
        private EventJacketEdit eventJacketEdit;

        public Toggle bodyToggle;
        public Toggle faceToggle;
        public Toggle makingToggle;
        public Toggle haveBtn;
        public Toggle jpBtn;
        public Text package;
        public Text faceTxt;

        /// <summary>
        /// Listeners are attached only here, so toggles changed before Start do not reach the
        /// handlers.
        /// </summary>
        private void Start()
        {
            BtnEventRegister();
        }

        /// <summary>
        /// Needs an EventJacketEdit ancestor. It highlights the category, stores the lists and
        /// character, reads the category and sort from the parent, shows or hides the package
        /// counter, builds the grid, and finally highlights the sort toggle, which also sets
        /// currentTab.
        /// </summary>
        public void SetData(BELEventPlayerCharacter eventPlayerCharacter, List<int> jacketInUsingList, List<int> jacketInUsingOriginList = null)
        {
            OpenTabOn();
            this.jacketInUsingList = jacketInUsingList;
            this.jacketInUsingOriginList = jacketInUsingOriginList;
            this.eventPlayerCharacter = eventPlayerCharacter;
            eventJacketEdit = GetComponentInParent<EventJacketEdit>();

            sortType = eventJacketEdit.sortType == SortType.Default ? SortType.Default : eventJacketEdit.sortType;
            // A pose category from the parent is shown as body, because this page has toggles only
            // for body, face and making.
            itemType = eventJacketEdit.cardItemType == ItemType.pose ? ItemType.body : eventJacketEdit.cardItemType;

            PackageChoice();

            package.text = string.Format(LanguageJP.JACKET_PACKAGE_SPACE, JacketCharacterData.PackageSpace(),
               PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num);

            GenerateGrid();

            OpenSortToggle();
        }

        /// <summary>
        /// 事件注册
        /// </summary>
        private void BtnEventRegister()
        {
            haveBtn.onValueChanged.AddListener(HaveBtnClick);
            jpBtn.onValueChanged.AddListener(JpBtnClick);
            bodyToggle.onValueChanged.AddListener(BodyToggleClick);
            faceToggle.onValueChanged.AddListener(FaceToggleClick);
            makingToggle.onValueChanged.AddListener(MakingToggleClick);
            leftArrow.onClick.AddListener(LeftArrowClicked);
            rightArrow.onClick.AddListener(RightArrowClicked);
        }

        /// <summary>
        /// Sorts by creation time, records the choice on the parent so it is restored next time,
        /// and rebuilds the grid. A false value, sent when the toggle is switched off, is ignored.
        /// </summary>
        private void HaveBtnClick(bool valueChanged)
        {
            if (valueChanged && (currentTab == null || currentTab != haveBtn))
            {
                currentTab = haveBtn;
                DestoryObjects();
                sortType = SortType.CreateTime;
                eventJacketEdit.sortType = sortType;
                playerItemList = SortPlayerItemList.SortPlayerItem(playerItemList, sortType);
                GenerateGrid();
            }
        }

        /// <summary>
        /// Works like HaveBtnClick but sorts by points.
        /// </summary>
        private void JpBtnClick(bool valueChanged)
        {
            if (valueChanged && (currentTab == null || currentTab != jpBtn))
            {
                currentTab = jpBtn;
                DestoryObjects();
                sortType = SortType.Point;
                eventJacketEdit.sortType = sortType;
                playerItemList = SortPlayerItemList.SortPlayerItem(playerItemList, sortType);
                GenerateGrid();
            }
        }

        /// <summary>
        /// Switches the grid to body items, saves the choice on the parent and updates the package
        /// counter before rebuilding.
        /// </summary>
        private void BodyToggleClick(bool valueChanged)
        {
            if (valueChanged && (currentTab == null || currentTab != bodyToggle))
            {
                itemType = ItemType.body;
                eventJacketEdit.cardItemType = itemType;
                currentTab = bodyToggle;
                PackageChoice();
                GenerateGrid();
            }
        }

        /// <summary>
        /// Switches to face items. PackageChoice then hides the package counter and shows faceTxt.
        /// </summary>
        private void FaceToggleClick(bool valueChanged)
        {
            if (valueChanged && (currentTab == null || currentTab != faceToggle))
            {
                PackageChoice();
                itemType = ItemType.face;
                eventJacketEdit.cardItemType = itemType;
                currentTab = faceToggle;
                PackageChoice();
                GenerateGrid();
            }
        }

        /// <summary>
        /// Switches to making items and saves the choice on the parent, like the other categories.
        /// </summary>
        private void MakingToggleClick(bool valueChanged)
        {
            if (valueChanged && (currentTab == null || currentTab != makingToggle))
            {
                itemType = ItemType.make;
                eventJacketEdit.cardItemType = itemType;
                currentTab = makingToggle;
                PackageChoice();
                GenerateGrid();
            }
        }

        /// <summary>
        /// 打开页面时高亮类型
        /// </summary>
        private void OpenTabOn()
        {
            // Setting isOn raises the toggle's onValueChanged when the value changes. Once Start
            // has attached the listeners, this can run a category handler and rebuild the grid. A
            // category outside these three highlights nothing.
            switch (itemType)
            {
                case ItemType.body:
                    bodyToggle.isOn = true;
                    break;
                case ItemType.face:
                    faceToggle.isOn = true;
                    break;
                case ItemType.make:
                    makingToggle.isOn = true;
                    break;
            }
        }

        /// <summary>
        /// 打开页面时高亮排序方式
        /// </summary>
        private void OpenSortToggle()
        {
            // Default and CreateTime both map to haveBtn, so a Default sort is shown as creation
            // time. currentTab is set here so that clicking the highlighted toggle again is
            // ignored. Any other sort type highlights nothing.
            switch (sortType)
            {
                case SortType.Default:
                case SortType.CreateTime:
                    haveBtn.isOn = true;
                    currentTab = haveBtn;
                    break;
                case SortType.Point:
                    jpBtn.isOn = true;
                    currentTab = jpBtn;
                    break;
            }
        }

        private void PackageChoice()
        {
            // Face items have no package counter, so the counter's parent is hidden and faceTxt is
            // shown instead. Every other category shows the counter.
            if (itemType == ItemType.face)
            {
                faceTxt.gameObject.SetActive(true);
                package.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                faceTxt.gameObject.SetActive(false);
                package.transform.parent.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 生成列表
        /// </summary>
        private void GenerateGrid()
        {
            // Rebuilds the list from local player data for the current category and this
            // character's event character id, sorted by the current sort type. Any earlier change
            // to playerItemList is discarded.
            playerItemList = SortPlayerItemList.SortPlayerItem(BELLocalPlayerData.GetBELPlayerItemWrapperListByType((int)itemType, eventPlayerCharacter.eventCharacter.id), sortType);

            if (itemType == ItemType.face)
            {
                FaceFavorPointFilter();
            }

            // Uses the count after the face filter, so items filtered out do not count toward the
            // arrows.
            SetArrowBtn(playerItemList.Count, itemWidth, itemSpace, 3);

            // Either component on grid may be missing. Each one present gets the same list, and
            // the item controller also gets the in-use list and the character.
            ItemControllerEventCardPage itemController = grid.GetComponent<ItemControllerEventCardPage>();
            if (itemController != null)
            {
                itemController.SetData(this, playerItemList, jacketInUsingList, eventPlayerCharacter);
            }
            InfiniteScrollDoubleRow infiniteScrollDoubleRow = grid.GetComponent<InfiniteScrollDoubleRow>();
            if (infiniteScrollDoubleRow != null)
            {
                infiniteScrollDoubleRow.SetData(playerItemList);
            }
        }

        /// <summary>
        /// 角色装饰
        /// </summary>
        /// <param name="jacketMakingThumb1">Jacket making thumb1.</param>
        public void JacketMakingThumbClick(JacketMakingThumb1 jacketMakingThumb1)
        {
            bool isJacketInUse = false;   //是否已经穿戴
            BELPlayerItem playerItem = jacketMakingThumb1.playerItem;
            currentSelectItem = playerItem;

            ItemType type = (ItemType)playerItem.item_type;
            GameObject oldGo = null;
            GameObject goTarget = null;

            // A thumb whose item is worn has canCancle set, so clicking it takes the item off;
            // otherwise the item is put into its slot. Example: the body slot holds serial 12 and
            // serial 34 is clicked. bodySerialNum becomes 34, 34 is added to the in-use list, and
            // 12 is removed, with its thumb reset if it is in the grid.
            if (jacketMakingThumb1.canCancle)
            {
                switch (type)
                {
                    case ItemType.body:
                        eventPlayerCharacter.bodySerialNum = 0;
                        // Taking an item off restores the event character's default material for
                        // that slot. Serial 0 is what the equip branch treats as an empty slot.
                        eventPlayerCharacter.bodyJacketMaterial = MasterData.GetMJacketMaterial(eventPlayerCharacter.eventCharacter.body_m_jacket_material_id);
                        break;
                    case ItemType.face:
                        eventPlayerCharacter.faceSerialNum = 0;
                        eventPlayerCharacter.faceJacketMaterial = MasterData.GetMJacketMaterial(eventPlayerCharacter.eventCharacter.face_m_jacket_material_id);
                        break;
                    case ItemType.make:
                        eventPlayerCharacter.makeSerialNum = 0;
                        eventPlayerCharacter.makingJacketMaterial = MasterData.GetMJacketMaterial(eventPlayerCharacter.eventCharacter.making_m_jacket_material_id);
                        break;
                }

                // Removes one occurrence of the serial from the shared list.
                jacketInUsingList.Remove(playerItem.serialNum);

                // Thumbs are found by the child name jacketMakingThumb_ followed by the serial.
                // This line expects that child to exist directly under grid.
                Transform tfTarget = grid.transform.Find("jacketMakingThumb_" + playerItem.serialNum);
                goTarget = tfTarget.gameObject;
                jacketMakingThumb1.canCancle = isJacketInUse;
                JacketMakingThumb1 jacketMakingThumb = goTarget.GetComponent<JacketMakingThumb1>();
                // The thumb is refreshed with the updated in-use list.
                jacketMakingThumb.SetData(playerItem, jacketInUsingList, null, null, eventPlayerCharacter);

                // Only the unequip branch sends CharacterDecorate, passing the clicked thumb, to
                // this object and its ancestors.
                SendMessageUpwards("CharacterDecorate", jacketMakingThumb1);
            }
            else
            {
                // Stays 0 for an item type outside the three slots, so no old thumb is looked up.
                int oldSerialNum = 0;
                switch (type)
                {
                    case ItemType.body:
                        oldSerialNum = eventPlayerCharacter.bodySerialNum;
                        // The previous item's thumb is found only when the slot was filled and
                        // that thumb is in the current grid.
                        if (eventPlayerCharacter.bodySerialNum != 0 && grid.transform.Find("jacketMakingThumb_" + eventPlayerCharacter.bodySerialNum) != null)
                        {
                            oldGo = grid.transform.Find("jacketMakingThumb_" + eventPlayerCharacter.bodySerialNum).gameObject;
                        }
                        eventPlayerCharacter.bodySerialNum = playerItem.serialNum;
                        break;

                    case ItemType.face:
                        oldSerialNum = eventPlayerCharacter.faceSerialNum;
                        if (eventPlayerCharacter.faceSerialNum != 0 && grid.transform.Find("jacketMakingThumb_" + eventPlayerCharacter.faceSerialNum) != null)
                        {
                            oldGo = grid.transform.Find("jacketMakingThumb_" + eventPlayerCharacter.faceSerialNum).gameObject;
                        }
                        eventPlayerCharacter.faceSerialNum = playerItem.serialNum;
                        break;

                    case ItemType.make:
                        oldSerialNum = eventPlayerCharacter.makeSerialNum;
                        if (eventPlayerCharacter.makeSerialNum != 0 && grid.transform.Find("jacketMakingThumb_" + eventPlayerCharacter.makeSerialNum) != null)
                        {
                            oldGo = grid.transform.Find("jacketMakingThumb_" + eventPlayerCharacter.makeSerialNum).gameObject;
                        }
                        eventPlayerCharacter.makeSerialNum = playerItem.serialNum;
                        break;

                    default:
                        break;
                }

                // The new item is marked as worn before the old one is released, so for a moment
                // the list holds both serials.
                jacketMakingThumb1.canCancle = true;
                jacketInUsingList.Add(playerItem.serialNum);
                jacketMakingThumb1.SetData(playerItem, jacketInUsingList, null, null, eventPlayerCharacter);

                // When the old thumb is shown, it is reset and its serial removed. Otherwise the
                // old serial is removed directly, which has no effect if it is 0 or not in the
                // list.
                if (null != oldGo)
                {
                    JacketMakingThumb1 jacketMakingThumb = oldGo.GetComponent<JacketMakingThumb1>();
                    jacketMakingThumb.canCancle = false;
                    jacketInUsingList.Remove(jacketMakingThumb.playerItem.serialNum);
                    jacketMakingThumb.SetData(jacketMakingThumb.playerItem, jacketInUsingList, null, null, eventPlayerCharacter);
                }
                else
                {
                    jacketInUsingList.Remove(oldSerialNum);
                }
            }
        }

        /// <summary>
        /// 卖卡片（长按）
        /// </summary>
        /// <param name="jacketMakingThumb1">Jacket making thumb1.</param>
        public void JacketMakingThumbPress(JacketMakingThumb1 jacketMakingThumb1)
        {
            // A long press opens the sell popup. The popup's close button is the only button added
            // here.
            string title = LanguageJP.JACKET_SELL_TITLE;
            string viewPath = "Game/Main/Jacket/Prefab/JacketSellPopup";
            List<ConfirmButton> buttonList = new List<ConfirmButton>();
            buttonList.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.CLOSE_BTN, null, true, true));
            GameObject popup = PopupDlgController.Popup(title, viewPath, buttonList, true);
            JacketSellPopup jacketSell = popup.GetComponentInChildren<JacketSellPopup>();
            BELPlayerItem playerItem = jacketMakingThumb1.playerItem;
            // Example: a serial worn in this edit, or listed in jacketInUsingOriginList, gives
            // canSell false. A null original list is skipped.
            bool canSell = (jacketInUsingList.Contains(playerItem.serialNum) || (jacketInUsingOriginList != null && jacketInUsingOriginList.Contains(playerItem.serialNum))) ? false : true;
            jacketSell.SetData(jacketMakingThumb1.playerItem, canSell);
            jacketSell.jacketSellClick = JacketSellClick;
        }

        /// <summary>
        /// Second step of a sale: a save dialog is created under the UI container, and its confirm
        /// leads to JacketSellConfirm.
        /// </summary>
        private void JacketSellClick(BELPlayerItem playerItem)
        {
            GameObject go = GameObjectFactory.Create("Game/Main/Jacket/Prefab/JacketSaveDlg", SceneConstant.UIContainer.transform);
            JacketSaveConfirm jacketSaveConfirm = go.GetComponent<JacketSaveConfirm>();
            jacketSaveConfirm.SetData(playerItem);
            jacketSaveConfirm.JacketSellConfirm = JacketSellConfirm;
        }

        private void JacketSellConfirm(BELPlayerItem playerItem)
        {
            // Money is read before the sale so the completion text can show the old and new
            // amounts.
            beforeMoney = PlayerDataGetter.GetPlayer().money;

            // A new sell-logic component is added to this object for each sale, with a count of 1.
            // launch is set only after the item, count and both callbacks are in place.
            BELJacketMaterialSellLogic jacketMaterialSellLogic = gameObject.AddComponent<BELJacketMaterialSellLogic>();
            jacketMaterialSellLogic.playerItem = playerItem;
            jacketMaterialSellLogic.num = 1;
            jacketMaterialSellLogic.functionDel = JacketMaterialSellCallBack;
            jacketMaterialSellLogic.UpdateCallBack = UpdateCallBack;
            jacketMaterialSellLogic.launch = true;
        }

        /// <summary>
        /// Finds the earlier confirm and save dialogs by path under UIContainer and destroys them,
        /// then shows the completion popup with the money before and after.
        /// </summary>
        private void JacketMaterialSellCallBack(bool success, object obj)
        {
            int afterMoney = PlayerDataGetter.GetPlayer().money;
            string tips = string.Format(LanguageJP.JACKET_SELL_COMPLETE, StringUtils.NumberFormat(beforeMoney), StringUtils.NumberFormat(afterMoney));
            Destroy(GameObject.Find("UIContainer/ConfirmDlg"));
            Destroy(GameObject.Find("UIContainer/JacketSaveDlg"));

            string title = LanguageJP.JACKET_SELL_COMPLETE_TITLE;
            string viewPath = "Game/Main/Jacket/Prefab/JacketSellCompletePopup";
            List<ConfirmButton> buttonList = new List<ConfirmButton>();
            buttonList.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null, true, true));
            GameObject popup = PopupDlgController.Popup(title, viewPath, buttonList, true);
            JacketSellCompletePopup popupDlg = popup.GetComponentInChildren<JacketSellCompletePopup>();
            popupDlg.SetText(tips);
        }

        private void UpdateCallBack(BELPlayerItem playerItem)
        {
            // Removes the sold item from local player data and from the page list, then refreshes
            // the package counter and the grid. The grid rebuild reads that same local data.
            BELLocalPlayerData.serialBELPlayerItemList.Remove(playerItem);
            playerItemList.Remove(playerItem);

            package.text = string.Format(LanguageJP.JACKET_PACKAGE_SPACE, JacketCharacterData.PackageSpace(),
            PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num);

            //刷新列表
            GenerateGrid();
        }

        #region 表情

        /// <summary>
        /// 过滤列表数据
        /// </summary>
        private void FaceFavorPointFilter()
        {
            // Face items with favor_point up to 100 are kept: 100 stays and 101 is dropped.
            int point = 100;
            List<BELPlayerItem> temp = new List<BELPlayerItem>();
            foreach (BELPlayerItem playerItem in playerItemList)
            {
                if (playerItem.favor_point <= point) temp.Add(playerItem);
            }
            playerItemList = temp;
        }

        #endregion 表情

        private void DestoryObjects()
        {
            // Destroys each tracked object. The list itself is not cleared.
            foreach (GameObject go in destroyObjects) { Destroy(go); }
        }
    }
}
