/*
 * Dialog for using AP recovery items: it lists each master item of type 8 as a thumb with its
 * owned count, lets the player pick one owned item and a quantity, previews the resulting AP and
 * sends the recovery request. Init builds the thumbs and selects the first owned one.
 * ItemClickHandler changes the selection, the arrows move ChoiceNum between 1 and ownNum, and each
 * step refreshes the preview through SetChangeValue. Using an item adds a BELRecoverLogic
 * component whose callback shows the result, calls setAPValueHandler and closes the dialog; the
 * shop and close buttons also close it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Game.Common;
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
using Game.Common.Sound;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Live {
  public class AddLPDlg : MonoBehaviour {
    public Button useLPBtn;
    public GameObject notActive;
    public Button closeBtn;
    public Button goToShopBtn;
    public GameObject grid;
    public Button leftArrow;
    public Button rightArrow;
    public Text useValue;
    public Text numChangeValue;
    public Text comfirm;
    /// <summary>
    /// Thumb currently chosen; null until Init finds an owned item.
    /// </summary>
    [HideInInspector] public GameObject selectItem;
    /// <summary>
    /// Called after a successful use so the owner can refresh its AP display.
    /// </summary>
    public SetAPValueDelegate setAPValueHandler;
    private List<BELPlayerItem> playerItemList;
    private List<GameObject> tempList = new List<GameObject>();
    /// <summary>
    /// Quantity to use; the arrow handlers keep it between 1 and ownNum.
    /// </summary>
    private int ChoiceNum = 1;
    /// <summary>
    /// Owned count of the selected item, the upper bound for ChoiceNum.
    /// </summary>
    private int ownNum;
    /// <summary>
    /// Thumb width and gap used by SetGridWidth.
    /// </summary>
    private float width = 200;
    private float space = 25;

    private void Start() {
      useLPBtn.onClick.AddListener(UseLPIBtnOnClickHandler);
      goToShopBtn.onClick.AddListener(GoToShopClickHandler);
      closeBtn.onClick.AddListener(CloseBtnOnClickHandler);
      leftArrow.onClick.AddListener(LeftArrowOnClick);
      rightArrow.onClick.AddListener(RightArrowOnClick);
      StartCoroutine(Init());
      comfirm.text = LanguageJP.ITEM_USE_CONFIRMTEXT;
    }

    /// <summary>
    /// 初始化道具
    /// </summary>
    /// <returns></returns>
    public IEnumerator Init() {
      playerItemList = BELLocalPlayerData.GetBELPlayerItemFromMItem();
      List<MItem> mItemAPTypeList = Game.Common.GlobalData.MasterData.GetMItemListByType(8);
      List<BELPlayerItem> playerItemShowList = new List<BELPlayerItem>();
      // Each master item becomes a display entry. Owned ones copy the player's item and count;
      // others keep num 0 and get a BELItem built from master fields, so unowned items still show.
      if (mItemAPTypeList.Count > 0) {
        foreach (MItem mItem in mItemAPTypeList) {
          BELPlayerItem temp = new BELPlayerItem();
          temp.num = 0;
          temp.item_type = System.Convert.ToInt32(mItem.type);
          // Stops at the first player item with the same id.
          foreach (BELPlayerItem playerItem in playerItemList) {
            if (mItem.id == playerItem.item.id) {
              temp.item = playerItem.item;
              temp.num = playerItem.num;
              temp.item_type = playerItem.item_type;
              break;
            }
          }

          if (temp.item == null) {
            BELItem item = new BELItem();
            item.id = mItem.id;
            item.type = mItem.type;
            item.description = mItem.description;
            item.value = mItem.value;
            item.name = mItem.name;
            item.image_resource_name = mItem.image_resource_name;
            temp.item = item;
          }

          playerItemShowList.Add(temp);
        }

        int count = 0;
        foreach (BELPlayerItem playerItem in playerItemShowList) {
          count++;
          GameObject itemThumb = GameObjectFactory.Create("Game/Main/Live/Prefab/LPItemThumb", grid.transform);
          itemThumb.name += itemThumb.name;
          LPItemThumb lPItemThumb = itemThumb.GetComponent<LPItemThumb>();
          lPItemThumb.SetData(playerItem);
          lPItemThumb.itemClick = ItemClickHandler;
          tempList.Add(itemThumb);
          // The first owned item in list order becomes the selection; later owned items leave it
          // alone.
          if (playerItem.num > 0 && selectItem == null) {
            selectItem = itemThumb;
            ownNum = selectItem.GetComponent<LPItemThumb>().playerItem.num;
            // An item whose value is 1 is used one at a time, so both arrows are hidden. Otherwise
            // both show, and the left one is hidden again below because ChoiceNum starts at 1.
            if (playerItem.item.value == 1) {
              SetAddNumBtnActive(false);
            } else {
              SetAddNumBtnActive(true);
            }

            SetChangeValue();
            lPItemThumb.selectImage.gameObject.SetActive(true);
            leftArrow.gameObject.SetActive(false);
          }

          if (selectItem == null && count == 3) {
            ItemClickHandler(itemThumb);
          }
        }
      }

      SetGridWidth();
      yield return 1;
    }

    public void SetAddNumBtnActive(bool isShow) {
      leftArrow.gameObject.SetActive(isShow);
      rightArrow.gameObject.SetActive(isShow);
    }

    public void SetGridWidth() {
      RectTransform gridRect = grid.transform.GetComponent<RectTransform>();
      float height = gridRect.rect.height;
      // Example: 4 thumbs with width 200 and space 25 give a grid width of 900; the height is
      // kept.
      gridRect.sizeDelta = new Vector2((width + space) * tempList.Count, height);
    }

    private void UseLPIBtnOnClickHandler() {
      SoundControll.getInstance().CreateSound("tap", "sound", null);
      // The request runs as a component on this dialog, so it is destroyed together with the
      // dialog.
      BELRecoverLogic belRecoverLogic = gameObject.AddComponent<BELRecoverLogic>();
      belRecoverLogic.itemId = selectItem.GetComponent<LPItemThumb>().playerItem.item.id;
      belRecoverLogic.itemType = selectItem.GetComponent<LPItemThumb>().playerItem.item_type;
      belRecoverLogic.num = ChoiceNum;
      belRecoverLogic.functionDel = SuccessHandler;
      belRecoverLogic.launch = true;
      // Disabling the button blocks a second request until the callback closes the dialog.
      useLPBtn.enabled = false;
    }

    private void SuccessHandler(bool succeed, object obj) {
      if (succeed) {
        string title = LanguageJP.ITEM_USE_USERSUCCEED_COMMON_TITLE;
        string mainText = string.Format(LanguageJP.ITEM_USE_USERSUCCEED_COMMON_MAINTEXT,
          selectItem.GetComponent<LPItemThumb>().playerItem.item.name);
        List<ConfirmButton> buttons = new List<ConfirmButton> {
          new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN)
        };
        PopupDlgController.Popup(title, mainText, buttons, false);
        if (setAPValueHandler != null) {
          setAPValueHandler();
        }

        // The dialog closes whether or not the request succeeded; a failure shows no popup here.
        Destroy(gameObject);
      } else {
        Destroy(gameObject);
      }
    }

    private void GoToShopClickHandler() {
      SoundControll.getInstance().CreateSound("tap", "sound", null);
      GameObject go = GameObjectFactory.Create("Game/Main/Shop/Prefab/ItemBuy", SceneConstant.UIContainer.transform);
      Destroy(gameObject);
    }

    private void CloseBtnOnClickHandler() {
      Destroy(gameObject);
    }

    public void ItemClickHandler(GameObject go) {
      // Thumbs with no owned count cannot be selected. The next line needs selectItem already set,
      // which Init does whenever any item is owned, and clicking an owned thumb implies that.
      if (go.GetComponent<LPItemThumb>().playerItem.num <= 0) {
        return;
      }

      selectItem.GetComponent<LPItemThumb>().selectImage.gameObject
        .SetActive(false);
      selectItem = go;
      selectItem.GetComponent<LPItemThumb>()
        .selectImage.gameObject.SetActive(true);
      BELPlayerItem choiceItem = selectItem.GetComponent<LPItemThumb>().playerItem;
      if (choiceItem.num > 0) {
        if (choiceItem.item.value == 1) {
          SetAddNumBtnActive(false);
        } else {
          SetAddNumBtnActive(true);
        }

        // A new selection resets the quantity to 1, so the left arrow is hidden.
        ChoiceNum = 1;
        leftArrow.gameObject.SetActive(false);
        useLPBtn.enabled = true;
        notActive.SetActive(false);
        useValue.text = string.Format(LanguageJP.ITEM_USE_APRECOVERY_CHOICENUM_WHITE, ChoiceNum);
      } else {
        ChoiceNum = 0;
        useLPBtn.enabled = false;
        notActive.SetActive(true);
        SetAddNumBtnActive(false);
        useValue.text = string.Format(LanguageJP.ITEM_USE_APRECOVERY_CHOICENUM_RED, ChoiceNum);
      }
      ownNum = selectItem.GetComponent<LPItemThumb>().playerItem.num;
      SetChangeValue();
    }

    private void LeftArrowOnClick() {
      // Example: ChoiceNum 2 becomes 1 on a click, which hides the left arrow and shows the right
      // one.
      if (ChoiceNum > 1) {
        ChoiceNum -= 1;
        useValue.text = ChoiceNum.ToString();
        SetChangeValue();
        if (ChoiceNum == 1) {
          leftArrow.gameObject.SetActive(false);
        }

        rightArrow.gameObject.SetActive(true);
      }
    }

    private void RightArrowOnClick() {
      // Example: with ownNum 3, ChoiceNum 2 becomes 3 on a click, which hides the right arrow and
      // shows the left one.
      if (ChoiceNum < ownNum) {
        ChoiceNum += 1;
        useValue.text = ChoiceNum.ToString();
        SetChangeValue();
        if (ChoiceNum == ownNum) {
          rightArrow.gameObject.SetActive(false);
        }

        leftArrow.gameObject.SetActive(true);
      }
    }

    private void SetChangeValue() {
      // Previews AP after use as the current value plus value × 100 × ChoiceNum, capped at 100.
      // Example: current 30, value 1 and ChoiceNum 1 give 130, shown as 100.
      int oldValue = PlayerDataGetter.GetPlayer().player_login_info.GetAp();
      numChangeValue.text = string.Format(LanguageJP.ITEM_USE_VALUECHANGETEXT_APRECOVERY, oldValue.ToString(),
        (oldValue + selectItem.GetComponent<LPItemThumb>().playerItem.item.value * 100 * ChoiceNum > 100 ? 100 : oldValue + selectItem.GetComponent<LPItemThumb>().playerItem.item.value * 100 * ChoiceNum).ToString());
    }

    /// <summary>
    /// Signature of setAPValueHandler.
    /// </summary>
    public delegate void SetAPValueDelegate();
  }
}
