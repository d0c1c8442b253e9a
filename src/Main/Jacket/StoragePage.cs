/*
 * Shows the jacket items owned by characters other than the current pair as a scrolling grid, and
 * runs the flow for selling one item from it. SetData stores the pair and the two in-use serial
 * lists and fills characterList. Start then registers the tab and arrow listeners and builds the
 * grid, so SetData is expected to run before Start. GenerateGrid rebuilds playerItemList from the
 * local store on every run, sorted by sortType, so a tab changes the order by setting sortType and
 * rebuilding. A sale passes through a sell popup, a confirm dialog and a sell logic component,
 * whose callbacks refresh the grid and show the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Jacket
{
    public class StoragePage : GridScroll {
      public Toggle haveBtn;
      public Toggle jpBtn;
      public Text package;
      private List<GameObject> destroyObjects = new List<GameObject>();
      private List<int> characterList = new List<int>();
      /// <summary>
      /// Width and spacing of one grid cell, passed to SetArrowBtn.
      /// </summary>
      private int itemWidth = 230;
      private int itemSpace = 10;

      private Toggle currentTab;
      private SortType sortType;
      private BELPlayerCharacterGroup currentCharacterGroup;
      /// <summary>
      /// Sorted items shown in the grid; replaced on every GenerateGrid.
      /// </summary>
      private List<BELPlayerItem> playerItemList;
      private List<int> jacketInUsingList;
      private List<int> jacketInUsingOriginList;
      /// <summary>
      /// Player money read just before a sale launches, shown beside the money after it in the
      /// completion text.
      /// </summary>
      private int beforeMoney;

      private void Start() {
        BtnEventRegister();
        StartCoroutine(GenerateGrid());
      }

      public void SetData(BELPlayerCharacterGroup currentCharacterGroup, List<int> jacketInUsingList, List<int> jacketInUsingOriginList) {
        this.currentCharacterGroup = currentCharacterGroup;
        this.jacketInUsingList = jacketInUsingList;
        this.jacketInUsingOriginList = jacketInUsingOriginList;

        sortType = SortType.Default;
        package.text = string.Format(LanguageJP.JACKET_PACKAGE_SPACE, JacketCharacterData.PackageSpace(), PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num);

        // 在储存箱中，排除当前两人的设置以外，任意服装都可以装在储存箱里
        GetCharacterListNotCurrent();
      }

      /// <summary>
      /// 获取当前搭档以外的角色列表
      /// </summary>
      private void GetCharacterListNotCurrent() {
        Hashtable m_charaDataHb = Game.Common.GlobalData.MasterData.characterHb;
        List<int> currentCharacterIds = new List<int>();  // 当前角色ids
        // Reads the first two entries of playerCharacterList, so the group must hold at least two
        // characters.
        currentCharacterIds.Add(currentCharacterGroup.playerCharacterList[0].character.id);
        currentCharacterIds.Add(currentCharacterGroup.playerCharacterList[1].character.id);

        // Every master character except the pair is appended; characterList is not cleared first,
        // so each SetData call adds the ids again.
        foreach (DictionaryEntry de in m_charaDataHb)
        {
            MCharacter m_chara = de.Value as MCharacter;
            // 排除搭档
            if (!currentCharacterIds.Contains(m_chara.id))
            {
                characterList.Add(m_chara.id);
            }
        }
      }

      private void HaveBtnClick(bool valueChanged) {
        // valueChanged is the toggle's new on state: being turned off, or selecting the tab
        // already shown, does nothing. currentTab starts null, so the first selection of either
        // tab passes.
        if (!valueChanged || currentTab == haveBtn) return;

        currentTab = haveBtn;
        DestoryObjects();
        // GenerateGrid re-sorts from the store with this sortType, so this value sets the shown
        // order.
        sortType = SortType.CreateTime;
        playerItemList = SortPlayerItemList.SortPlayerItem(playerItemList, sortType);
        StartCoroutine(GenerateGrid());
      }

      private void JpBtnClick(bool valueChanged) {
        if (!valueChanged || currentTab == jpBtn) return;

        currentTab = jpBtn;
        DestoryObjects();
        sortType = SortType.Point;
        playerItemList = SortPlayerItemList.SortPlayerItem(playerItemList, sortType);
        StartCoroutine(GenerateGrid());
      }

      private IEnumerator GenerateGrid() {
        // Items for characterList are fetched fresh from the local store, so removals made in
        // UpdateCallBack show up here.
        playerItemList = SortPlayerItemList.SortPlayerItem(BELLocalPlayerData.GetBELPlayerItemStore(characterList), sortType);
        SetArrowBtn(playerItemList.Count, itemWidth, itemSpace, 3);

        // Both grid components are optional; each is fed only if grid carries it.
        ItemControllerCardPage itemControllerCardPage = grid.GetComponent<ItemControllerCardPage>();
        if (itemControllerCardPage != null) itemControllerCardPage.SetData(this, playerItemList, jacketInUsingList, null, currentCharacterGroup);

        InfiniteScrollDoubleRow infiniteScrollDoubleRow = grid.GetComponent<InfiniteScrollDoubleRow>();
        if (infiniteScrollDoubleRow != null) infiniteScrollDoubleRow.SetData(playerItemList);

        // All work is done before this single yield.
        yield return 1;
      }

      /// <summary>
      /// 单个素材出售弹窗
      /// </summary>
      public void JacketMakingThumbPress(JacketMakingThumb1 jacketMakingThumb1) {
        string title = LanguageJP.JACKET_SELL_TITLE;
        string prefabPath = "Game/Main/Jacket/Prefab/JacketSellPopup";

        List<ConfirmButton> buttons = new List<ConfirmButton>();
        ConfirmButton button = new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.CLOSE_BTN);
        buttons.Add(button);
        GameObject go = PopupDlgController.Popup(title, prefabPath, buttons);
        JacketSellPopup jacketSellPopup = go.GetComponentInChildren<JacketSellPopup>();
        BELPlayerItem playerItem = jacketMakingThumb1.playerItem;
        // An item is sellable only when its serial number is in neither the current nor the
        // original in-use list; the popup receives this as sellFlg.
        bool sellFlg = !jacketInUsingList.Contains(playerItem.serialNum) && !jacketInUsingOriginList.Contains(playerItem.serialNum);
        jacketSellPopup.SetData(jacketMakingThumb1.playerItem, sellFlg);
        // Pressing sell in the popup leads to JacketSellClick.
        jacketSellPopup.jacketSellClick = JacketSellClick;
      }

      private void JacketSellClick(BELPlayerItem playerItem) {
        // Opens the confirm dialog under UIContainer; confirming there leads to JacketSellConfirm.
        GameObject go = GameObjectFactory.Create("Game/Main/Jacket/Prefab/JacketSaveDlg", SceneConstant.UIContainer.transform);
        JacketSaveConfirm jsc = go.GetComponent<JacketSaveConfirm>();
        jsc.SetData(playerItem);
        jsc.JacketSellConfirm = JacketSellConfirm;
      }

      private void JacketSellConfirm(BELPlayerItem playerItem) {
        // Captured before the sell logic launches, so it holds the money from before the sale.
        beforeMoney = PlayerDataGetter.GetPlayer().money;
        // The request runs as a component added to this object and sells one unit; setting launch
        // starts it, so the callbacks are assigned first.
        BELJacketMaterialSellLogic belJacketMaterialSellLogic = gameObject.AddComponent<BELJacketMaterialSellLogic>();
        belJacketMaterialSellLogic.playerItem = playerItem;
        belJacketMaterialSellLogic.num = 1;
        belJacketMaterialSellLogic.functionDel = JacketMaterialSellCallBack;
        belJacketMaterialSellLogic.UpdateCallBack = UpdateCallBack;
        belJacketMaterialSellLogic.launch = true;
      }

      private void JacketMaterialSellCallBack(bool success, object obj) {
        int afterMoney = PlayerDataGetter.GetPlayer().money;
        string str = string.Format(LanguageJP.JACKET_SELL_COMPLETE, StringUtils.NumberFormat(beforeMoney), StringUtils.NumberFormat(afterMoney));

        // Closes both dialogs by their scene paths under UIContainer before the result popup
        // opens.
        UnityEngine.Object.Destroy(GameObject.Find("UIContainer/ConfirmDlg"));
        UnityEngine.Object.Destroy(GameObject.Find("UIContainer/JacketSaveDlg"));

        string title = LanguageJP.JACKET_SELL_COMPLETE_TITLE;
        string prefabPath = "Game/Main/Jacket/Prefab/JacketSellCompletePopup";

        List<ConfirmButton> buttons = new List<ConfirmButton>();
        ConfirmButton button = new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN);
        buttons.Add(button);
        GameObject go = PopupDlgController.Popup(title, prefabPath, buttons);
        JacketSellCompletePopup jacketSellCompletePopup = go.GetComponentInChildren<JacketSellCompletePopup>();
        jacketSellCompletePopup.SetText(str);
      }

      /// <summary>
      /// remove material
      /// </summary>
      private void UpdateCallBack(BELPlayerItem playerItem) {
        // Drops the sold item from the local list so the next GenerateGrid no longer fetches it,
        // then refreshes the slot label and the grid.
        BELLocalPlayerData.serialBELPlayerItemList.Remove(playerItem);
        package.text = string.Format(LanguageJP.JACKET_PACKAGE_SPACE, JacketCharacterData.PackageSpace(), PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num);
        StartCoroutine(GenerateGrid());
      }

      private void BtnEventRegister() {
        haveBtn.onValueChanged.AddListener(HaveBtnClick);
        jpBtn.onValueChanged.AddListener(JpBtnClick);
        leftArrow.onClick.AddListener(LeftArrowClicked);
        rightArrow.onClick.AddListener(RightArrowClicked);
      }

      private void DestoryObjects() {
        foreach (GameObject go in destroyObjects) {
          UnityEngine.Object.Destroy(go);
        }
      }
    }
}
