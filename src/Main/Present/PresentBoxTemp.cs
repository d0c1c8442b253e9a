/*
 * Runs the present box screen: it loads the player's pending presents into a scrolling grid, lets
 * the player receive all of them in one request, and reacts to the server's per-present success
 * and failure counts with dialogs for success, partial success or a full package. Init is the
 * single load path; Start runs it once and RefreshPresent runs it again after every receive or
 * delete, re-reading the message dictionary each time. The public getBtnCanClick flag is a lock
 * shared with every PresentItemScript in the grid: it is cleared while a receive or delete request
 * is in flight and set again in the response handlers, so only one request runs at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Api.Model;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.Scene;
using Game.Common.ConstDef;
using Game.Common.MasterEntities;
using Game.Common.Factory;
using System.IO;
using Game.Common.View;
using Game.Common.Api.BusinessEntities;
using Game.Common.Language;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Util;

namespace Game.Main.Present
{
    public class PresentBoxTemp : Game.Common.Scroll.GridDisplay
    {
        /// <summary>
        /// Shared request lock, read and written by this screen and by each present item; true
        /// means no receive or delete request is pending.
        /// </summary>
        [HideInInspector]
        public bool getBtnCanClick = true;//是否可以点击按钮
        public Button BackBtn;
        public Button GetAllPresentBtn;//全部受け取る按钮
        public Button LoginBonusBtn;//ログインボーナス按钮
        public Image notActive;//没有点击全部区域
        public Text notReceiveText;//全部受け取る按钮下方文字
        public GameObject grid;
        private List<GameObject> itemList = new List<GameObject>();

        private Dictionary<int, MessageBox> messageBoxDic;
        private GameObject getPartPresentDlg;
        private GameObject getPresentSuccessDlg;
        private int selectID;
        /// <summary>
        /// Cell width passed to SetArrowBtn together with the present count.
        /// </summary>
        private float width = 300f;//gameObject width
        private float height = 415f;//gameObject height

        // Use this for initialization
        void Start()
        {

            StartCoroutine(Init());

			BackBtn.onClick.AddListener (BackBtnOnClickHandler);
            //全部受け取るholdclick
            GetAllPresentBtn.onClick.AddListener(GetAllPresentClick);
            //ログインボーナスholdclick
            LoginBonusBtn.onClick.AddListener(LoginBonusClick);
        }

        /// <summary>
        /// Rebuilds the grid from current player data. All work runs before the single yield, so
        /// when StartCoroutine starts it, the grid and buttons are updated right away.
        /// </summary>
        IEnumerator Init()
        {
            selectID = 0;
            List<MessageBox> messageBoxList = new List<MessageBox>();
            // Reassigned on every call, so after a refresh the other handlers see the new set of
            // presents.
            messageBoxDic = PlayerDataGetter.GetMessageBoxDictionary();
            foreach (var message in messageBoxDic)
            {
                messageBoxList.Add(message.Value);
            }

            SetArrowBtn(grid, messageBoxList.Count, width, 3);

            ItemControllerPresent presentController = grid.GetComponent<ItemControllerPresent>();

            if (presentController != null)
            {
                presentController.SetData(this, messageBoxList);
            }
            InfiniteScroll itemScroll = grid.GetComponent<InfiniteScroll>();
            if (itemScroll != null)
            {
                // Creates at most CREATE_DETAULT_ITEM_COUNT cells. For example, with a limit of 8,
                // twenty presents create 8 cells and five presents create 5.
                itemScroll.DefaultItemCount = messageBoxList.Count > Constants.CREATE_DETAULT_ITEM_COUNT 
                    ? Constants.CREATE_DETAULT_ITEM_COUNT : messageBoxList.Count;
                itemScroll.CreatDefaultItem();

            }

            //点击条件
            if (messageBoxList.Count <= 0)
            {
                // With no presents, the receive-all button stops taking clicks and the overlay and
                // notice text are shown instead.
                this.GetAllPresentBtn.GetComponent<Button>().enabled = false;
                this.notActive.gameObject.SetActive(true);
                this.notReceiveText.gameObject.SetActive(true);
            }
            else
            {
                this.GetAllPresentBtn.GetComponent<Button>().enabled = true;
                this.notActive.gameObject.SetActive(false);
                this.notReceiveText.gameObject.SetActive(false);
            }
            // Must come after the SetActive calls above, because SetStaticText sets the notice
            // text only while that text is active.
            SetStaticText();
            yield return 1;

        }
        void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }

        /// <summary>
        /// 设置静态文字
        /// </summary>
        private void SetStaticText()
        {
            // Sets the receive-all label. The empty-box notice gets its text only when Init has
            // just made it visible.
            this.GetAllPresentBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_MAIN_GETALLPRESENTBTNTEXT;
            if (this.notReceiveText.IsActive())
            {
                this.notReceiveText.text = LanguageJP.PRESENT_MAIN_NOTRECEIVETEXT;
            }
        }
        /// <summary>
		/// Backs the button onclick handler.
		/// </summary>
        void BackBtnOnClickHandler()
        {
			ViewController.GetInstance().Back (null, true);
        }

        /// <summary>
        /// 全受け取る Button Click
        /// </summary>
        public void GetAllPresentClick()
        {
            if (!getBtnCanClick)
                return;

            // A new request component is added to this GameObject on each press. The callback and
            // the ID list are filled in before launch is set to true.
            BELMailReceiveLogic mailLogic = gameObject.AddComponent<BELMailReceiveLogic>();
            foreach (var message in messageBoxDic)
            {
                MessageBox messageBox = message.Value;
                MRewardDetail rewardDetail = MasterData.GetRewardDetai(messageBox.m_reward_id);
                mailLogic.sendIDs.Add(message.Key);
            }
                mailLogic.functionDel = ReceiveAllSuccessHandler;
                mailLogic.launch = true;
                // Keeps the lock closed until ReceiveAllSuccessHandler runs.
                getBtnCanClick = false;
        }
        /// <summary>
        /// 全部受け取りstate
        /// </summary>
        /// <param name="success"></param>
        public void ReceiveAllSuccessHandler(bool success, object obj)
        {
            if (success)
            {
                BELResponse response = obj as BELResponse;
                if (response.API_INFO.ok_count != 0 && response.API_INFO.ng_count != 0)
                {
                    getPartPresentDlg = GameObjectFactory.Create("Game/Main/Present/Prefab/GetPartPresentDlg", SceneConstant.UIContainer.transform);
                    GetPartPresentDlg getPartPresentController = getPartPresentDlg.GetComponent<GetPartPresentDlg>();
                    string currentNum = BELLocalPlayerData.GetPackageSpace().ToString();
                    getPartPresentController.SetData(currentNum, currentNum, response.API_INFO.have_bonus_scenario);
                    getPartPresentController.expandClick = ExpandPackage;
                    getPartPresentController.buyClick = BuyPackage;
                    getPartPresentController.setClick = SetPackage;
                    // The partial dialog offers an expand button when the player holds an item
                    // that CanExpandBackage accepts, and a buy button when they do not.
                    if (CanExpandBackage())
                    {
                        getPartPresentController.expandBtn.gameObject.SetActive(true);
                        getPartPresentController.buyBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        getPartPresentController.expandBtn.gameObject.SetActive(false);
                        getPartPresentController.buyBtn.gameObject.SetActive(true);
                    }
                }
                //全部受け取る
                if (response.API_INFO.ok_count != 0 && response.API_INFO.ng_count == 0)
                {
                    getPresentSuccessDlg = GameObjectFactory.Create("Game/Main/Present/Prefab/GetPresentSuccessDlg", SceneConstant.UIContainer.transform);
                    GetPresentSuccessDlg getPresentSuccessController = getPresentSuccessDlg.GetComponent<GetPresentSuccessDlg>();

                    bool haveJacket = false;

                    // Uses the present list from before the refresh, so this check must run before
                    // RefreshPresent reloads messageBoxDic. The flag is true if any received
                    // reward carries a jacket material.
                    foreach (var message in messageBoxDic)
                    {
                        MessageBox messageBox = message.Value;
                        MRewardDetail rewardDetail = MasterData.GetRewardDetai(messageBox.m_reward_id);
                        if (rewardDetail.m_jacket_material_id != 0)
                        {
                            haveJacket = true;
                            break;
                        }
                    }
                    getPresentSuccessController.GetJacket(haveJacket, response.API_INFO.have_bonus_scenario);
                }
                //全部失败
                if (response.API_INFO.ok_count == 0 && response.API_INFO.ng_count != 0)
                {
                    ShowFullPackage();
                }
                RefreshPresent();
                //Update header
                Player player = PlayerDataGetter.GetPlayer();
                PlayerLoginInfo playerLoginInfo = player.player_login_info;
                SceneConstant.sceneContainer.header.SetMoneyNum(player.money);
                SceneConstant.sceneContainer.header.SetCoinNum(player.free_coin + player.coin);
                // The ticket display gets the free ticket count, the system default ticket count
                // and the held ticket count.
                SceneConstant.sceneContainer.header.SetTicketNum(playerLoginInfo.free_ticket_num, PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM, playerLoginInfo.ticket_num);

            }
            getBtnCanClick = true;
        }

        /// <summary>
        /// Opens the item-use dialog for the first held item with item_type 11 and a positive
        /// count. If there is no such item, it does nothing.
        /// </summary>
        public void ExpandPackage()
        {
            List<BELPlayerItem> belPlayerItemList = BELLocalPlayerData.GetBELPlayerItemFromMItem();
            foreach (BELPlayerItem item in belPlayerItemList)
            {
                if (item.item_type == 11 && item.num > 0)
                {
                    GameObject ItemUseDlg = GameObjectFactory.Create("Game/Main/Item/Prefab/ItemUseCommonDlg", SceneConstant.UIContainer.transform);
                    Game.Main.Item.ItemUseCommonDlg item_controller = ItemUseDlg.GetComponentInChildren<Game.Main.Item.ItemUseCommonDlg>();
                    item_controller.SetData(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Only logs whether the expand call succeeded.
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

        /// <summary>
        /// Opens the shop's item purchase dialog.
        /// </summary>
        public void BuyPackage()
        {
            GameObject buyDlg = GameObjectFactory.Create("Game/Main/Shop/Prefab/ItemBuy", SceneConstant.UIContainer.transform);
        }

        /// <summary>
        /// Pushes the Jacket page onto the page container.
        /// </summary>
        public void SetPackage()
        {
            // go to Jacket scene
            StackViewFactory.Create ("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer, true);
        }

        /// <summary>
        /// Reloads presents and grid through the same coroutine that Start uses.
        /// </summary>
        public void RefreshPresent()
        {
            StartCoroutine(Init());
        }
        public void LoginBonusClick()
        {
            GameObject loginBonusDlg = GameObjectFactory.Create("Game/Main/Present/Prefab/LoginBonusDlg", SceneConstant.UIContainer.transform);
        }

        /// <summary>
        /// Applies the same item test as ExpandPackage (item_type 11, count above 0) and returns
        /// whether any held item passes it.
        /// </summary>
        public bool CanExpandBackage()
        {
            List<BELPlayerItem> belPlayerItemList = BELLocalPlayerData.GetBELPlayerItemFromMItem();
            foreach (BELPlayerItem item in belPlayerItemList)
            {
                if (item.item_type == 11 && item.num > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the package-full dialog with the current package space and the player's jacket
        /// material limit.
        /// </summary>
        public void ShowFullPackage()
        {
            GameObject packageFullDlg = GameObjectFactory.Create("Game/Main/Present/Prefab/PackageFull", SceneConstant.UIContainer.transform);
            PackageFull packageFull = packageFullDlg.GetComponent<PackageFull>();
            packageFull.ShowButton();
            packageFull.SetData(BELLocalPlayerData.GetPackageSpace(), PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num, false);
        }
        /// <summary>
        /// Removes the back and receive-all listeners added in Start.
        /// </summary>
        void OnDestroy()
        {
			BackBtn.onClick.RemoveListener (BackBtnOnClickHandler);
            GetAllPresentBtn.onClick.RemoveListener(GetAllPresentClick);
        }
    }
}
