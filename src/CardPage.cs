/*
 * Shows a scrollable grid of one character's owned jacket items for one slot type (body, face or
 * make) and lets the player equip, unequip, move or sell them. SetData must be called first: it
 * resolves the edited character and its counterpart from the group, turns on the matching type and
 * sort toggles, and builds the grid. Toggle handlers change itemType or sortType, store the choice
 * on the parent JacketEdit and rebuild through GenerateGrid, which reloads items from
 * BELLocalPlayerData on each call. Thumbnail clicks change the character's slot serials and the
 * shared jacketInUsingList. A long press leads through two dialogs to a sell request, whose
 * callbacks remove the item and rebuild the grid.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Game.Common;
using Game.Common.Api.Model;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Api.BusinessEntities;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scroll;
using Game.Common.Scene;

using Game.Main.Jacket;
using Game.Util;
using Game.Common.Factory;
using Game.Common.Sound;
using Game.Common.Data;
using Game.Common.Delegate;

public class CardPage : GridScroll
{
    /// <summary>
    /// Chooses which of the group's two characters this page edits. SetData passes it, and its
    /// negation for the counterpart, to JacketCharacterData.GetPlayerCharacter, and KeepTabStatus
    /// uses it to pick itemAType or itemBType.
    /// </summary>
    [HideInInspector] public bool isCharaA;
    /// <summary>
    /// 現在見ている編成キャラクター
    /// </summary>
    private BELPlayerCharacterGroup currentCharacterGroup;

    /// <summary>
    /// 編成キャラクター
    /// </summary>
    private BELPlayerCharacter playerCharacter;
    /// <summary>
    /// The group's other character. A body or make choice that involves it is confirmed by a popup
    /// naming it, and on confirmation its slot is reset to its master default material.
    /// </summary>
    private BELPlayerCharacter otherPlayerCharacter;
    /// <summary>
    /// Kept by reference from SetData and changed in place with Add and Remove, so the caller's
    /// list sees every equip and unequip made here. It is also passed to each thumbnail's SetData
    /// and used by the sell check.
    /// </summary>
    private List<int> jacketInUsingList;
    /// <summary>
    /// Only read, in JacketMakingThumbPress, where a serial found in it also blocks selling.
    /// </summary>
    private List<int> jacketInUsingOriginList;
    /// <summary>
    /// unionDataからきてるアイテム
    /// </summary>
    private List<BELPlayerItem> playerItemList;

    /// <summary>
    /// Shared by the type toggles and the sort toggles, so it holds whichever toggle handler ran
    /// last. Each handler compares against it to ignore a repeated click on the current toggle.
    /// </summary>
    private Toggle currentTab;
    private SortType sortType;

    public Toggle bodyToggle;
    public Toggle faceToggle;
    public Toggle makingToggle;
    public Toggle haveBtn;
    public Toggle jpBtn;

    public Text package;
    public Text faceTxt;

    [HideInInspector]
    public ItemType itemType;
    /// <summary>
    /// itemWidth and itemSpace are passed to SetArrowBtn in GenerateGrid, with the item count and
    /// 3, to set arrow visibility.
    /// </summary>
    private int itemWidth = 230;
    private int itemSpace = 16;

    /// <summary>
    /// Money snapshot taken just before a sell request, so the completion text can show the amount
    /// before and after.
    /// </summary>
    private int beforeMoney;

    /// <summary>
    /// Set on each thumbnail click and read later by JacketBodyChangeConfirm, which runs only from
    /// the popup's Yes button and has no item parameter.
    /// </summary>
    private BELPlayerItem currentSelectItem;

    private JacketEdit jacketEdit;

    private List<GameObject> destroyObjects = new List<GameObject>();

    void Start()
    {
        // Listeners are added in Start, so toggles switched on before Start has run do not reach
        // the click handlers.
        BtnEventRegister();
    }

    /// <summary>
    /// 必須でcallの関数
    /// </summary>
    /// <param name="currentCharacterGroup">現在見ている編成キャラクター</param>
    /// <param name="jacketInUsingList">２つが使ってるジャケット</param>
    public void SetData(
        BELPlayerCharacterGroup currentCharacterGroup,
        List<int> jacketInUsingList,
        List<int> jacketInUsingOriginList
    )
    {
        // Every later handler reads the group, both characters and the in-use lists stored here,
        // so nothing else on the page works until this has run.
        this.currentCharacterGroup = currentCharacterGroup;
        // キャラクタ情報取得
        playerCharacter = JacketCharacterData.GetPlayerCharacter(
            currentCharacterGroup, isCharaA);

        // キャラクタ情報取得
        otherPlayerCharacter = JacketCharacterData.GetPlayerCharacter(
            currentCharacterGroup, !isCharaA);

        this.jacketInUsingList = jacketInUsingList;
        this.jacketInUsingOriginList = jacketInUsingOriginList;

        // jacketEditクラスからItemType.Allが送られてくる場合があるので
        // ここでItemType.bodyに切り替える
        itemType = itemType == ItemType.All ? ItemType.body : itemType;
        Debug.Log("CardPage itemType :" + itemType);

        // jacketEdit is resolved before OpenTabOn because turning a toggle on can raise its
        // handler, and the type handlers call KeepTabStatus, which writes to jacketEdit.
        jacketEdit = GetComponentInParent<JacketEdit>();
        OpenTabOn();
        // The page starts with the sort stored on JacketEdit, which HaveBtnClick and JpBtnClick
        // also write back.
        sortType = jacketEdit.sortType;
        PackageChoice();
        package.text = string.Format(LanguageJP.JACKET_PACKAGE_SPACE,
            JacketCharacterData.PackageSpace(),
            PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num
            );
        // GenerateGrid does all of its work before its first yield, so the grid is filled within
        // this StartCoroutine call, before OpenSortToggle changes the sort toggle.
        StartCoroutine(GenerateGrid());
        // Turning a sort toggle on can raise HaveBtnClick or JpBtnClick, which rebuild the grid
        // with that sort.
        OpenSortToggle();
    }

    private void HaveBtnClick(bool valueChanged)
    {
        // valueChanged is false when a toggle turns off. That event, and a click on the toggle
        // that is already current, are ignored so the grid is not rebuilt.
        if ((valueChanged == false) || (currentTab == haveBtn))
        {
            return;
        }

        currentTab = haveBtn;
        sortType = SortType.CreateTime;
        // Written back to JacketEdit so the next SetData starts with the same order.
        jacketEdit.sortType = sortType;
        playerItemList = SortPlayerItemList.SortPlayerItem(playerItemList, sortType);
        // GenerateGrid reloads the list and sorts it with the new sortType.
        StartCoroutine(GenerateGrid());
    }

    private void JpBtnClick(bool valueChanged)
    {
        if ((valueChanged == false) || (currentTab == jpBtn))
        {
            return;
        }

        currentTab = jpBtn;
        // Point ordering; otherwise the same steps as HaveBtnClick.
        sortType = SortType.Point;
        jacketEdit.sortType = sortType;
        playerItemList = SortPlayerItemList.SortPlayerItem(playerItemList, sortType);
        StartCoroutine(GenerateGrid());
    }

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

    private void OpenTabOn()
    {
        // ItemType.All does not reach here because SetData maps it to body. Any value without a
        // case leaves all three toggles unchanged.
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

    private void OpenSortToggle()
    {
        switch (sortType)
        {
            // Default and CreateTime both select the have toggle.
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

    /// <summary>
    /// 体ジャケット画面でのBodyToggleClick
    /// ToggleGroupに使っていませんからToggleGroupがもっている、valueChanged、isOn、interactable、を使わない
    /// </summary>
    private void BodyToggleClick(bool valueChanged)
    {
        if ((valueChanged == false) || (currentTab == bodyToggle))
        {
            return;
        }

        // Unlike the sort handlers, the type handlers also store the type per character and switch
        // the header between package capacity and favor text.
        itemType = ItemType.body;
        currentTab = bodyToggle;
        // Called after itemType is set, so the parent stores the new type.
        KeepTabStatus();
        PackageChoice();
        StartCoroutine(GenerateGrid());
    }

    /// <summary>
    /// 顔ジャケット画面でのFaceToggleClick
    /// ToggleGroupに使っていませんからToggleGroupがもっている、valueChanged、isOn、interactable、を使わない
    /// </summary>
    private void FaceToggleClick(bool valueChanged)
    {
        if ((valueChanged == false) || (currentTab == faceToggle))
        {
            return;
        }
        PackageChoice();
        // FaceToggleに変わる前の処理
        itemType = ItemType.face;
        KeepTabStatus();
        currentTab = faceToggle;

        PackageChoice();
        StartCoroutine(GenerateGrid());
    }

    /// <summary>
    /// 顔ジャケット画面のfilter
    /// </summary>
    private void FaceFavorPointFilter()
    {
        // Keeps only items whose favor_point does not exceed the character's. With the character
        // at 50, items needing 30, 50 and 80 leave 30 and 50. The result replaces playerItemList.
        int kizunaInUsing = playerCharacter.favor_point;
        List<BELPlayerItem> kizunaInProperty = new List<BELPlayerItem>();
        foreach (BELPlayerItem item in playerItemList)
        {
            if (item.favor_point <= kizunaInUsing)
            {
                kizunaInProperty.Add(item);
            }
        }
        playerItemList = kizunaInProperty;
    }

    /// <summary>
    /// 作る画面でのMakingToggleClick
    /// ToggleGroupに使っていませんからToggleGroupがもっている、valueChanged、isOn、interactable、を使わない
    /// </summary>
    private void MakingToggleClick(bool valueChanged)
    {
        if ((valueChanged == false) || (currentTab == makingToggle))
        {
            return;
        }

        itemType = ItemType.make;
        KeepTabStatus();
        currentTab = makingToggle;
        PackageChoice();
        StartCoroutine(GenerateGrid());
    }

    /// <summary>
    /// アイテムtype状態を保存
    /// </summary>
    private void KeepTabStatus()
    {
        // Stores the open type separately for each character on the parent: itemAType for the A
        // side, itemBType otherwise.
        if (isCharaA)
        {
            jacketEdit.itemAType = itemType;
        }
        else
        {
            jacketEdit.itemBType = itemType;
        }
    }

    /// <summary>
    /// パッケージ表示 or 絆ポイント表示
    /// </summary>
    private void PackageChoice()
    {
        // Face shows faceTxt and hides the whole package capacity block, the parent of the package
        // text. Body and make do the reverse.
        if (itemType == ItemType.face) {
            faceTxt.gameObject.SetActive(true);
            package.transform.parent.gameObject.SetActive(false);
        } else {
            faceTxt.gameObject.SetActive(false);
            package.transform.parent.gameObject.SetActive(true);
        }
    }

    //現在選ばれている項目に従って、表示されるgridを生成
    private IEnumerator GenerateGrid()
    {
        // The list is reloaded from BELLocalPlayerData by item type and character id on each call,
        // so earlier sorting or removals on playerItemList are replaced. A removal lasts only if
        // it is made in the local data, as UpdateCallBack does.
        playerItemList = SortPlayerItemList.SortPlayerItem(BELLocalPlayerData.GetBELPlayerItemWrapperListByType((int)itemType, JacketCharacterData.GetPlayerCharacter(currentCharacterGroup, isCharaA).character.id), sortType);
        if(itemType == ItemType.face)
        {
            // The filter runs after sorting, so the kept items stay in sort order.
            FaceFavorPointFilter();
        }

        // left、right、arrowの表示状態変更
        SetArrowBtn(playerItemList.Count, itemWidth, itemSpace, 3);

        // Each component is fed only if it is on the grid. A grid with neither component still
        // gets its arrows updated.
        var controller = grid.GetComponent<ItemControllerCardPage>();
        if(controller != null)
        {
            controller.SetData(this, playerItemList, jacketInUsingList, playerCharacter, currentCharacterGroup);
        }
        var infinite = grid.GetComponent<InfiniteScrollDoubleRow>();
        if(infinite != null) {
            infinite.SetData(playerItemList);
        }
        // The single yield comes after all the work, so the whole rebuild is done by the time
        // StartCoroutine returns.
        yield return 1;
    }

    public void JacketMakingThumbClick(JacketMakingThumb1 jacketMakingThumb1)
    {
        var changed = false;
        var item = jacketMakingThumb1.playerItem;
        currentSelectItem = item;
        // This local shadows the itemType field. The switches below use the clicked item's type,
        // while JacketBodyChangeConfirm uses the field, which is the open tab's type.
        var itemType = (ItemType)item.item_type;

        GameObject targetButtonObject = null;

        // canCancle marks a thumbnail already shown as worn. This branch handles a click on such a
        // thumbnail; the else branch equips an unworn one.
        if (jacketMakingThumb1.canCancle)
        {
            var myCharacter = MasterData.GetMcharacter(playerCharacter.character.id);

            switch (itemType)
            {
                case ItemType.body:
                    var otherBodyCharacter = MasterData.GetMcharacter(otherPlayerCharacter.character.id);

                    // A worn item whose serial is not this character's body serial opens a popup
                    // naming the other character. Yes calls JacketBodyChangeConfirm, which moves
                    // the item onto this character.
                    if (item.serialNum != playerCharacter.bodySerialNum)
                    {
                        changed = true;
                        string title = LanguageJP.JACKET_CHANGE_TITLE;
                        string body = string.Format(LanguageJP.JACKET_CHANGE_CONTENT, otherBodyCharacter.name);
                        List<ConfirmButton> buttons = new List<ConfirmButton>();
                        buttons.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, JacketBodyChangeConfirm));
                        buttons.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.JACKET_CHANGE_CANCLE_BTN));

                        PopupDlgController.Popup(title, body, buttons, false);
                    }
                    else
                    {
                        // Clicking the worn body item again unequips it: the serial becomes 0 and
                        // the material becomes the character's default body material from master
                        // data.
                        playerCharacter.bodySerialNum = 0;
                        playerCharacter.bodyJacketMaterial = MasterData.GetMJacketMaterial(myCharacter.body_m_jacket_material_id);
                    }
                    break;
                case ItemType.face:
                    // Face has no check against the other character, so a worn face item is always
                    // unequipped.
                    playerCharacter.faceSerialNum = 0;
                    playerCharacter.faceJacketMaterial = MasterData.GetMJacketMaterial(myCharacter.face_m_jacket_material_id);
                    break;
                case ItemType.make:
                    var otherMakeChracter = MasterData.GetMcharacter(otherPlayerCharacter.character.id);

                    // The same move-or-unequip choice as body, for the make slot; Yes calls the
                    // shared JacketBodyChangeConfirm.
                    if (item.serialNum != playerCharacter.makeSerialNum)
                    {
                        changed = true;
                        string title = LanguageJP.JACKET_CHANGE_TITLE;
                        string body = string.Format(LanguageJP.JACKET_CHANGE_CONTENT, otherMakeChracter.name);
                        List<ConfirmButton> buttons = new List<ConfirmButton>();
                        buttons.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, JacketBodyChangeConfirm));
                        buttons.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.JACKET_CHANGE_CANCLE_BTN));

                        PopupDlgController.Popup(title, body, buttons, false);
                    }
                    else
                    {
                        playerCharacter.makeSerialNum = 0;
                        playerCharacter.makingJacketMaterial = MasterData.GetMJacketMaterial(myCharacter.making_m_jacket_material_id);
                    }
                    break;
            }

            // changed is true only when a popup opened. In that case nothing is updated until the
            // player confirms, and No leaves everything as it was.
            if (!changed)
            {
                jacketInUsingList.Remove(item.serialNum);
                // Thumbnails are found by name, jacketMakingThumb_ followed by the serial, so the
                // unequipped item's thumbnail must exist under grid.
                targetButtonObject = grid.transform.Find("jacketMakingThumb_" + item.serialNum).gameObject;
                // changed is false at this point, so this clears the clicked thumbnail's worn
                // flag.
                jacketMakingThumb1.canCancle = changed;
                targetButtonObject.GetComponent<JacketMakingThumb1>().SetData(item, jacketInUsingList, playerCharacter, currentCharacterGroup);
                // Asks an ancestor's CharacterDecorate to redraw the character with the cleared
                // slot.
                SendMessageUpwards("CharacterDecorate", jacketMakingThumb1);
            }
        }
        else
        {
            // Equipping: the slot's previous serial is kept so it can be taken off
            // jacketInUsingList afterwards.
            var oldSerial = 0;

            switch (itemType)
            {
                case ItemType.body:
                    oldSerial = playerCharacter.bodySerialNum;

                    // Looked up only when the slot held something and its thumbnail exists;
                    // otherwise targetButtonObject stays null.
                    if (playerCharacter.bodySerialNum != 0 && grid.transform.Find("jacketMakingThumb_" + playerCharacter.bodySerialNum) != null)
                    {
                        targetButtonObject = grid.transform.Find("jacketMakingThumb_" + playerCharacter.bodySerialNum).gameObject;
                    }
                    playerCharacter.bodySerialNum = item.serialNum;
                    break;
                case ItemType.face:
                    oldSerial = playerCharacter.faceSerialNum;

                    if (playerCharacter.faceSerialNum != 0 && grid.transform.Find("jacketMakingThumb_" + playerCharacter.faceSerialNum) != null)
                    {
                        targetButtonObject = grid.transform.Find("jacketMakingThumb_" + playerCharacter.faceSerialNum).gameObject;
                    }
                    playerCharacter.faceSerialNum = item.serialNum;
                    break;
                case ItemType.make:
                    oldSerial = playerCharacter.makeSerialNum;

                    if (playerCharacter.makeSerialNum != 0 && grid.transform.Find("jacketMakingThumb_" + playerCharacter.makeSerialNum) != null)
                    {
                        targetButtonObject = grid.transform.Find("jacketMakingThumb_" + playerCharacter.makeSerialNum).gameObject;
                    }
                    playerCharacter.makeSerialNum = item.serialNum;
                    break;
                default:
                    break;
            }

            // Example for body, with serial 12 worn and 15 clicked: the slot becomes 15, 15 is
            // added to the list, thumbnail 12 loses its flag and 12 is removed, which leaves 15 in
            // use.
            jacketMakingThumb1.canCancle = true;
            jacketInUsingList.Add(item.serialNum);
            jacketMakingThumb1.SetData(item, jacketInUsingList, playerCharacter, currentCharacterGroup);

            // Both branches drop the old serial from jacketInUsingList, and the first also resets
            // the old thumbnail. When the slot was empty, oldSerial is 0 and Remove(0) changes the
            // list only if it holds a 0.
            if (null != targetButtonObject)
            {
                var targetJacketMakingThumb1 = targetButtonObject.GetComponent<JacketMakingThumb1>();
                targetJacketMakingThumb1.canCancle = false;

                jacketInUsingList.Remove(targetJacketMakingThumb1.playerItem.serialNum);
                targetJacketMakingThumb1.SetData(targetJacketMakingThumb1.playerItem, jacketInUsingList, playerCharacter, currentCharacterGroup);
            }
            else
            {
                jacketInUsingList.Remove(oldSerial);
            }
        }
    }

    private void JacketBodyChangeConfirm()
    {
        // The branch is chosen by the field itemType, so only body and make slots change. For any
        // other type, no slot changes but the selected thumbnail is still marked worn.
        var oldSerial = 0;

        GameObject targetButtonObject = null;
        GameObject canceledButtonObject = null;

        var otherCharacter = MasterData.GetMcharacter(otherPlayerCharacter.character.id);

        // The selected serial and its material go to this character, and the other character's
        // matching slot is reset to serial 0 and its own master default material.
        if (itemType == ItemType.body)
        {
            oldSerial = playerCharacter.bodySerialNum;
            playerCharacter.bodySerialNum = currentSelectItem.serialNum;
            playerCharacter.bodyJacketMaterial = MasterData.GetMJacketMaterial(currentSelectItem.jacketMaterial.id);

            otherPlayerCharacter.bodySerialNum = 0;
            otherPlayerCharacter.bodyJacketMaterial = MasterData.GetMJacketMaterial(otherCharacter.body_m_jacket_material_id);
        }
        else if (itemType == ItemType.make)
        {
            oldSerial = playerCharacter.makeSerialNum;
            playerCharacter.makeSerialNum = currentSelectItem.serialNum;
            playerCharacter.makingJacketMaterial = MasterData.GetMJacketMaterial(currentSelectItem.jacketMaterial.id);

            otherPlayerCharacter.makeSerialNum = 0;
            otherPlayerCharacter.makingJacketMaterial = MasterData.GetMJacketMaterial(otherCharacter.making_m_jacket_material_id);
        }

        // The selected item's thumbnail must exist under grid. It is marked worn, and the parent
        // redraws the character.
        targetButtonObject = grid.transform.Find("jacketMakingThumb_" + currentSelectItem.serialNum).gameObject;
        var jacketMakingThumb1 = targetButtonObject.GetComponent<JacketMakingThumb1>();
        jacketMakingThumb1.canCancle = true;
        jacketMakingThumb1.SetData(currentSelectItem, jacketInUsingList, playerCharacter, currentCharacterGroup);
        SendMessageUpwards("CharacterDecorate", jacketMakingThumb1);

        // oldSerial 0 means this character's slot was empty, so no displaced thumbnail needs
        // resetting.
        if (oldSerial != 0)
        {
            canceledButtonObject = grid.transform.Find("jacketMakingThumb_" + oldSerial).gameObject;

            // Only the displaced serial is removed; the selected serial is not added to
            // jacketInUsingList here.
            jacketInUsingList.Remove(oldSerial);

            var targetJacketMakingThumb = canceledButtonObject.GetComponent<JacketMakingThumb1>();
            targetJacketMakingThumb.playerItem.serialNum = oldSerial;

            targetJacketMakingThumb.canCancle = false;

            targetJacketMakingThumb.SetData(targetJacketMakingThumb.playerItem, jacketInUsingList, playerCharacter, currentCharacterGroup);
        }
    }

    /// <summary>
    /// Handles a long press by opening the sell popup from its prefab path, with only a close
    /// button. The item can be sold only if its serial is in neither in-use list, and the popup's
    /// sell click leads to JacketSellClick.
    /// </summary>
    public void JacketMakingThumbPress(JacketMakingThumb1 jacketMakingThumb1)
    {
        var title = LanguageJP.JACKET_SELL_TITLE;
        var dollType = "Game/Main/Jacket/Prefab/JacketSellPopup";
        List<ConfirmButton> buttons = new List<ConfirmButton>();
        buttons.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.CLOSE_BTN));
        GameObject popup = PopupDlgController.Popup(title, dollType, buttons, true);
        JacketSellPopup dlg = popup.GetComponentInChildren<JacketSellPopup>();

        var playerItem = jacketMakingThumb1.playerItem;

        // Example: serial 7 that was removed from jacketInUsingList but is still in
        // jacketInUsingOriginList stays unsellable.
        var canSell = !(jacketInUsingList.Contains(playerItem.serialNum) || jacketInUsingOriginList.Contains(playerItem.serialNum));
        dlg.SetData(jacketMakingThumb1.playerItem, canSell);
        dlg.jacketSellClick = JacketSellClick;
    }

    private void JacketSellClick(BELPlayerItem playerItem)
    {
        // Second step of the sale: a dialog created under UIContainer, whose confirm callback
        // sends the sell request.
        var jacketSave = GameObjectFactory.Create("Game/Main/Jacket/Prefab/JacketSaveDlg", SceneConstant.UIContainer.transform);
        var dlg = jacketSave.GetComponent<JacketSaveConfirm>();
        dlg.SetData(playerItem);
        dlg.JacketSellConfirm = JacketSellConfirm;
    }

    private void JacketSellConfirm(BELPlayerItem playerItem)
    {
        // Read before the request, so the completion text can compare it with the money read in
        // the callback.
        beforeMoney = PlayerDataGetter.GetPlayer().money;
        // A new sell logic component is added to this object for each sale, selling one unit of
        // the item.
        var jacketMaterialSellLogic = gameObject.AddComponent<BELJacketMaterialSellLogic>();
        jacketMaterialSellLogic.playerItem = playerItem;
        jacketMaterialSellLogic.num = 1;
        jacketMaterialSellLogic.functionDel = JacketMaterialSellCallBack; // BELGeneralAPILogic

        jacketMaterialSellLogic.UpdateCallBack = UpdateCallBack;

        // Set last, after the item, the count and both callbacks are in place.
        jacketMaterialSellLogic.launch = true;
    }

    private void JacketMaterialSellCallBack(bool success, object obj)
    {
        // Money is read again after the request, and both amounts go into the completion text.
        var afterMoney = PlayerDataGetter.GetPlayer().money;

        string CompletionMessage = string.Format(LanguageJP.JACKET_SELL_COMPLETE,
            StringUtils.NumberFormat(beforeMoney),
            StringUtils.NumberFormat(afterMoney));

        // Closes the earlier dialogs by their paths under UIContainer before the completion popup
        // opens.
        UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("UIContainer/ConfirmDlg"));
        UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("UIContainer/JacketSaveDlg"));


        // ジャケット売却完了画面 - 1
        var title = LanguageJP.JACKET_SELL_COMPLETE_TITLE;
        // ジャケット売却完了画面のプレハブへのパス
        var dollType = "Game/Main/Jacket/Prefab/JacketSellCompletePopup";
        List<ConfirmButton> buttons = new List<ConfirmButton>();
        buttons.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN));
        GameObject popup = PopupDlgController.Popup(title, dollType, buttons, true);
        JacketSellCompletePopup dlg = popup.GetComponentInChildren<JacketSellCompletePopup>();
        dlg.SetText(CompletionMessage);
    }

    private void UpdateCallBack(BELPlayerItem playerItem)
    {
        // The item is removed from BELLocalPlayerData as well as from the page list. GenerateGrid
        // reloads from the local data, so the first removal is the one that keeps the item out of
        // the rebuilt grid.
        BELLocalPlayerData.serialBELPlayerItemList.Remove(playerItem);
        playerItemList.Remove(playerItem);
        // パッケージ容量表示
        package.text = string.Format(LanguageJP.JACKET_PACKAGE_SPACE,
            JacketCharacterData.PackageSpace(),
            PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num
            );
        // Runs after the capacity text is refreshed, so both reflect the removed item.
        StartCoroutine(GenerateGrid());
    }

    private void DestoryObjects()
    {
        foreach (GameObject destroyObject in destroyObjects)
        {
            Destroy(destroyObject);
        }
    }
}
