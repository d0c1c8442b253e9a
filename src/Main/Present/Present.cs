/*
 * Builds the present box screen: Init fetches the message dictionary, creates one PresentThumb per
 * entry in the grid, and toggles an empty state when there are none. Receive-all sends every
 * message key through a BELMailReceiveLogic component. ReceiveAllSuccessHandler then picks a
 * result dialog from the ok and ng counts, rebuilds the grid and updates the header currencies.
 * getBtnCanClick blocks a second receive-all until that callback returns, and thumbnails share the
 * same RefreshPresent and ShowFullPackage paths.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.Common.View;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common.Data;
using Game.Api.Model.PlayerSignIn;
using Game.Common.MasterEntities;
using Game.Common.GlobalData;
using Game.Common.Api.Model;
using Game.Common.Api.BusinessEntities;
using Game.Common.Scroll;
using Game.Common.Language;
using Game.Main.Item;

namespace Game.Main.Present
{
	public class Present : GridDisplay {
		public Button BackBtn;
		public Button GetAllPresentBtn;
        /// <summary>
        /// Cleared when a receive-all request starts and set again in ReceiveAllSuccessHandler
        /// whatever the outcome; while false, GetAllPresentClick returns at once.
        /// </summary>
        [HideInInspector]
        public bool getBtnCanClick = true;

		public Button LoginBonusBtn;
		public Image  notActive;
		public Text   notReceiveText;
		public GameObject grid;

        /// <summary>
        /// Keyed by message ID; replaced on each Init and read again by receive-all and by its
        /// result handler.
        /// </summary>
        private Dictionary<int, MessageBox> messageBoxList;
        private GameObject getPartPresentDlg;
        private GameObject getPresentSuccessDlg;
        private int selectID;
        /// <summary>
        /// Thumbnail objects currently in the grid, destroyed and cleared by RefreshPresent before
        /// Init refills it.
        /// </summary>
        private List<GameObject> itemList = new List<GameObject>();
        /// <summary>
        /// Cell width and height passed with the item count to SetHorizontalContainerWidth to size
        /// the grid.
        /// </summary>
        float width = 280;
        float height = 415;

        void Start () {
            StartCoroutine(Init());

            //获取全部礼物
            BackBtn.onClick.AddListener(BackBtnOnClickHandler);
            GetAllPresentBtn.onClick.AddListener(GetAllPresentClick);
            //获取登录奖励
            PlayerLoginBonusInfo info = PlayerDataGetter.GetPlayerLoginBonusInfo();
            // The login bonus button is wired only when login bonus info exists; otherwise it is
            // hidden.
            if (info != null)
            {
                LoginBonusBtn.onClick.AddListener(LoginBonusClick);
            }
            else
            {
                LoginBonusBtn.gameObject.SetActive(false);
            }
        }

        IEnumerator Init()
        {
            // Init has no wait before its final yield, so the whole grid is built in the first
            // step of the coroutine, in the same frame as StartCoroutine.
            selectID = 0;
            //获取列表

            messageBoxList = PlayerDataGetter.GetMessageBoxDictionary();

            foreach (KeyValuePair<int, MessageBox> message in messageBoxList)
            {
                GameObject presentItemObject = GameObjectFactory.Create("Game/Main/Present/Prefab/PresentThumb", grid.transform);

                // The message key is appended to the object name so each thumbnail is named
                // distinctly, e.g. key 12 gives a name ending in 12.
                presentItemObject.name += message.Key;
                PresentItemScript presentItem = presentItemObject.GetComponent<PresentItemScript>();
                presentItem.presentID = message.Key;
                // Each thumbnail gets callbacks to rebuild this grid and to open the package-full
                // dialog, so it can act on this screen.
                presentItem.refreshGridHandler = RefreshPresent;
                presentItem.showPackageFull = ShowFullPackage;
                presentItem.SetData(this, message.Value);
                itemList.Add(presentItemObject);

            }

			SetHorizontalContainerWidth (grid,width,height,itemList.Count,3);


            // An empty dictionary disables the receive-all button and shows the empty-state image
            // and text; SetStaticText fills that text only because it is then active.
            if (messageBoxList.Count <= 0)
            {
                GetAllPresentBtn.GetComponent<Button>().enabled = false;
                notActive.gameObject.SetActive(true);
                notReceiveText.gameObject.SetActive(true);
            }
            else
            {
                GetAllPresentBtn.GetComponent<Button>().enabled = true;
                notActive.gameObject.SetActive(false);
                notReceiveText.gameObject.SetActive(false);
            }
            SetStaticText();
            yield return 1;
             
        }

        void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }

        void SetStaticText()
        {
            GetAllPresentBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_MAIN_GETALLPRESENTBTNTEXT;
            if (notReceiveText.IsActive())
            {
                notReceiveText.text = LanguageJP.PRESENT_MAIN_NOTRECEIVETEXT;
            }
        }

        void BackBtnOnClickHandler()
        {
            ViewController.GetInstance().Back(null, true);
        }

        public void GetAllPresentClick()
        {
            if (!getBtnCanClick)
            {
                return;
            }
            // A new BELMailReceiveLogic is added on each accepted click and loaded with every
            // message key; functionDel is set before launch so the result reaches
            // ReceiveAllSuccessHandler.
            BELMailReceiveLogic getAll = gameObject.AddComponent<BELMailReceiveLogic>();
            foreach (KeyValuePair<int, MessageBox> message in messageBoxList)
            {
                MessageBox messageBox = message.Value;
                MRewardDetail rewardDetail = MasterData.GetRewardDetai(messageBox.m_reward_id);
                getAll.sendIDs.Add(message.Key);
            }
            getAll.functionDel = ReceiveAllSuccessHandler;
            getAll.launch = true;
            getBtnCanClick = false;

        }
        public void ReceiveAllSuccessHandler(bool success,System.Object obj) {

			// On failure no dialog opens and the grid is not rebuilt, but getBtnCanClick is still
			// restored at the end.
			if (success) {
				BELResponse api = obj as BELResponse;

                // Both counts non-zero means only part was received: the partial dialog shows the
                // package space as both current and maximum, gets this class's expand, buy and set
                // handlers, and shows expand only when an item_type 11 is owned.
                if (api.API_INFO.ok_count != 0 && api.API_INFO.ng_count != 0)
                {
                    getPartPresentDlg = GameObjectFactory.Create("Game/Main/Present/Prefab/GetPartPresentDlg", SceneConstant.UIContainer.transform);
                    GetPartPresentDlg dlg = getPartPresentDlg.GetComponent<GetPartPresentDlg>();
                    string packageSpace = BELLocalPlayerData.GetPackageSpace().ToString();

                    dlg.SetData(packageSpace, packageSpace, false);

                    dlg.expandClick = ExpandPackage;
                    dlg.buyClick = BuyPackage;
                    dlg.setClick = SetPackage;
                    if (CanExpandBackage())
                    {
                        dlg.expandBtn.gameObject.SetActive(true);
                        dlg.buyBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        dlg.expandBtn.gameObject.SetActive(false);
                        dlg.buyBtn.gameObject.SetActive(true);
                    }
                }

                //ok_count 有领取 且没有失败
                if (api.API_INFO.ok_count != 0 && api.API_INFO.ng_count == 0)
                {
                    getPresentSuccessDlg = GameObjectFactory.Create("Game/Main/Present/Prefab/GetPresentSuccessDlg", SceneConstant.UIContainer.transform);
                    GetPresentSuccessDlg dlg = getPresentSuccessDlg.GetComponent<GetPresentSuccessDlg>();
                    bool isJacket = false;
                    foreach (KeyValuePair<int, MessageBox> message in messageBoxList)
                    {
                        MessageBox messageBox = message.Value;
                        MRewardDetail rewardDetail = MasterData.GetRewardDetai(messageBox.m_reward_id);
                        if (rewardDetail.m_jacket_material_id != 0) {
                            isJacket = true;
                            break;
                        }
                    }
                    dlg.GetJacket (isJacket,false);
                }
                //没领到的原因是包满了
                if (api.API_INFO.ok_count == 0 && api.API_INFO.ng_count != 0)
                {
                    ShowFullPackage();
                }

                // The grid is rebuilt from fresh message data only after the dialogs are chosen,
                // so the jacket check above still reads the messages from before the request.
                RefreshPresent();



				Api.Model.PlayerSignIn.Player player = PlayerDataGetter.GetPlayer();
				Api.Model.PlayerSignIn.PlayerLoginInfo playerLoginInfo = player.player_login_info;
				// The header coin count is free_coin plus coin, e.g. 20 free and 5 paid show 25.
				SceneConstant.sceneContainer.header.SetMoneyNum (player.money);
				SceneConstant.sceneContainer.header.SetCoinNum (player.free_coin + player.coin);
				SceneConstant.sceneContainer.header.SetTicketNum (playerLoginInfo.free_ticket_num, PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM, playerLoginInfo.ticket_num);
			}
            getBtnCanClick = true;
            

        }
        

        //GetPartPresentDlg
        public void ExpandPackage()
        {
            // Opens the item-use dialog for the first owned item_type 11, like
            // PackageFull.ExpandPackage, but without destroying any dialog.
            List<BELPlayerItem> myItems = BELLocalPlayerData.GetBELPlayerItemFromMItem();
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
        }

        /// <summary>
        /// Logs only whether the expansion succeeded; it changes no state.
        /// </summary>
        private void AddMaterialSpaceSuccessHandler(bool succeed, System.Object obj) {
			if (succeed) {
				Debug.Log ("expand succeed...");
			} else {
				Debug.Log ("expand fail...");
			}
		}

        /// <summary>
        /// Only opens the item-buy screen; unlike the PackageFull version it closes no dialog.
        /// </summary>
        public void BuyPackage()
        {

            var obj = GameObjectFactory.Create("Game/Main/Shop/Prefab/ItemBuy", SceneConstant.UIContainer.transform);
        }

        /// <summary>
        /// Only pushes the Jacket view as a stacked page; no dialog is closed here.
        /// </summary>
        public void SetPackage()
        {

            var jacket = StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer, true);
        }

        public void RefreshPresent()
        {

            // Destroy takes effect at the end of the frame, so old thumbnails still exist while
            // Init creates new ones; clearing itemList first keeps the count passed for the grid
            // width correct.
            foreach (GameObject temp in itemList)
            {
                Destroy(temp);
            }
            itemList.Clear();
            StartCoroutine(Init());
        }

        public void LoginBonusClick()
        {

            var obj = GameObjectFactory.Create("Game/Main/Present/Prefab/LoginBonusDlg", SceneConstant.UIContainer.transform);
        }

        /// <summary>
        /// Same check as PackageFull.CanExpandPackage: true for any owned item_type 11 with num
        /// above zero.
        /// </summary>
        bool CanExpandBackage()
        {
            List<BELPlayerItem> myItems = BELLocalPlayerData.GetBELPlayerItemFromMItem();
            foreach (var item in myItems)
            {
                if (item.item_type == 11 && item.num > 0)
                {
                    return true;
                }
            }
            return false;
        }

        void ShowFullPackage()
        {
            var obj = GameObjectFactory.Create("Game/Main/Present/Prefab/PackageFull", SceneConstant.UIContainer.transform);
            PackageFull dlg = obj.GetComponent<PackageFull>();
            // ShowButton must precede SetData so the static label lands on whichever of expand or
            // buy is visible; the current count is the package space and the maximum is the jacket
            // material limit.
            dlg.ShowButton();
            dlg.SetData(BELLocalPlayerData.GetPackageSpace(), PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num, false);
        }

        void OnDestroy()
        {
            // Only the listeners added in Start for these two buttons are removed.
            BackBtn.onClick.RemoveListener(BackBtnOnClickHandler);
            GetAllPresentBtn.onClick.RemoveListener(GetAllPresentClick);
        }
	}
}
