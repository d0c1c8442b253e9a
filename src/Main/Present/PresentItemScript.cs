/*
 * Drives one cell of the present grid: it fills in the icon, texts, quantity and dates from a
 * MessageBox and its master reward data, and it sends receive or delete requests for that single
 * present. Both request paths check and set the getBtnCanClick lock on the owning PresentBoxTemp.
 * When a response arrives, they ask that owner to reload the grid, and they release the lock. A
 * jacket-material reward is checked against package capacity on the client before anything is
 * sent. Deleting first goes through a confirmation dialog whose callback starts the request, and
 * the cell destroys itself when the delete response arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game.Api.Model;
using Game.Common.GlobalData;
using System;
using Game.Common.Api.BusinessEntities;
using Game.Common.Scene;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Factory;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Util;
using Game.Main.Item;
using Game.Common.Language;
using Game.Api.Model.PlayerSignIn;

namespace Game.Main.Present
{
    public class PresentItemScript : UIBehaviour
    {

        public Image itemImage;//物品图片
        public Image jacketImage;//jacket装饰图片
        public Text title;//标题
        public Text body;//本文
        public Text num;//入手数量

        public Text createTime;//预受付期限
        public Text timeLimit;//预受付期限

        public Text createTimeText;//预受付期限
        public Text timeLimitText;//预受付期限

        public Button getPresentBtn;//受け取る按钮
        public Button deletePresentBtn;//削除する按钮

        /// <summary>
        /// Set by the inspector-hidden path only. The request methods use messageBoxItem.id
        /// instead.
        /// </summary>
        [HideInInspector]
        public int presentID;//プレゼントPK

        /// <summary>
        /// Signature shared by the receive and delete callbacks, and also used by the delete
        /// confirmation dialog.
        /// </summary>
        public delegate void ButtonClickdl(int presentID, MessageBox messageBoxItem);
        public delegate void VoidHandlerDelegate();
        public ButtonClickdl getPresentClick;

        public ButtonClickdl delPresentClick;

        public VoidHandlerDelegate refreshGridHandler;

        public VoidHandlerDelegate showPackageFull;

        /// <summary>
        /// Owning screen. Its lock, refresh and full-package dialog are all used by the click
        /// handlers, and only the PresentBoxTemp overload of SetData assigns it.
        /// </summary>
        private PresentBoxTemp present;
        private MessageBox messageBoxItem;
        // Use this for initialization
        void Start()
        {
            SetStaticText();
            //受け取る
            getPresentBtn.onClick.AddListener(GetPresentBtnClicked);
            //削除する
            deletePresentBtn.onClick.AddListener(DeletePresentBtnClicked);
        }
        /// <summary>
        /// 设置静态文字
        /// </summary>
        private void SetStaticText()
        {
            this.createTimeText.text = LanguageJP.PRESENT_ITEM_GETPRESENTTIMETEXT;
            this.timeLimitText.text = LanguageJP.PRESENT_ITEM_PRESENTLIMITTIMETEXT;
            this.getPresentBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_ITEM_GETONEPRESENTBTNTEXT;
        }

        /// <summary>
        /// Fills the cell's display from a MessageBox without setting the owning screen. An item
        /// reward shows a prefab sprite, a jacket-material reward shows an asset-bundle sprite, and
        /// a reward that has both IDs or neither leaves both images as they were.
        /// </summary>
        public void SetData(Present present, MessageBox messageBox)
        {
            messageBoxItem = messageBox;

            MRewardDetail mRewardDetail = MasterData.GetRewardDetai(messageBox.m_reward_id);

            if (mRewardDetail.m_item_id == 0
                && mRewardDetail.m_jacket_material_id != 0)
            {
                MJacketMaterial jacketMaterial = MasterData.GetMJacketMaterial(mRewardDetail.m_jacket_material_id);

                // Maps the master jacket material type to its asset bundle: 1 logo, 2 effect, 3
                // make, 4 face, 5 body, 6 background. Any other type loads no image.
                switch (jacketMaterial.type)
                {
                    case 3:
                        SetItemImage(AssetBundleName.make, jacketMaterial.image_resource_name);
                    break;
                    case 4:
                        SetItemImage(AssetBundleName.face, jacketMaterial.image_resource_name);
                    break;
                    case 5:
                        SetItemImage(AssetBundleName.body, jacketMaterial.image_resource_name);
                    break;
                    case 1:
                        SetItemImage(AssetBundleName.logo, jacketMaterial.image_resource_name);
                    break;
                    case 2:
                        SetItemImage(AssetBundleName.effect, jacketMaterial.image_resource_name);
                    break;
                    case 6:
                        SetItemImage(AssetBundleName.background, jacketMaterial.image_resource_name);
                    break;
                    default:
                    break;

                }

            }
            else if (mRewardDetail.m_item_id != 0
                && mRewardDetail.m_jacket_material_id == 0)
            {
                itemImage.gameObject.SetActive(true);
                jacketImage.gameObject.SetActive(false);

                // item icon
                MItem mItem = MasterData.GetMItem(mRewardDetail.m_item_id);
                itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + mItem.image_resource_name);

                // reset icon size
                itemImage.SetNativeSize();
            }

            this.title.text = messageBoxItem.title;
            this.body.text = messageBoxItem.body;
            MReward reward = MasterData.GetReward(messageBoxItem.m_reward_id);
            // A non-zero num_for_show from the master reward overrides the message's own count, so
            // a present with num 1 and num_for_show 100 displays 100.
            if (reward.num_for_show != 0)
            {
                this.num.text = reward.num_for_show.ToString();
            }
            else
            {
                this.num.text = messageBoxItem.num.ToString();
            }
            DateTime createDate = DateTimeUtil.TimestampToDateTime(messageBoxItem.created_at);
            this.createTime.text = createDate.ToString("yy/MM/dd HH:mm");

            // An end_at of 0 means the present has no deadline, so a fixed no-end-time text is
            // shown instead of a date.
            if (messageBox.end_at != 0)
            {
                DateTime timeLimitDate = DateTimeUtil.TimestampToDateTime(messageBoxItem.end_at);
                this.timeLimit.text = timeLimitDate.ToString("yy/MM/dd HH:mm");
            }
            else
            {
                this.timeLimit.text = LanguageJP.PRESENT_ITEM_NOTENDTIME;
            }
        }

        /// <summary>
        /// Same display logic as the overload above, but this one also stores the owning
        /// PresentBoxTemp. Cells created by the grid and refreshed through UpdateItem go through
        /// here.
        /// </summary>
        public void SetData(PresentBoxTemp present, MessageBox messageBox)
        {
            this.present = present;
            messageBoxItem = messageBox;

            MRewardDetail mRewardDetail = MasterData.GetRewardDetai(messageBox.m_reward_id);

            if (mRewardDetail.m_item_id == 0
                && mRewardDetail.m_jacket_material_id != 0)
            {
                MJacketMaterial jacketMaterial = MasterData.GetMJacketMaterial(mRewardDetail.m_jacket_material_id);

                switch (jacketMaterial.type)
                {
                    case 3:
                    SetItemImage(AssetBundleName.make, jacketMaterial.image_resource_name);
                    break;
                    case 4:
                    SetItemImage(AssetBundleName.face, jacketMaterial.image_resource_name);
                    break;
                    case 5:
                    SetItemImage(AssetBundleName.body, jacketMaterial.image_resource_name);
                    break;
                    case 1:
                    SetItemImage(AssetBundleName.logo, jacketMaterial.image_resource_name);
                    break;
                    case 2:
                    SetItemImage(AssetBundleName.effect, jacketMaterial.image_resource_name);
                    break;
                    case 6:
                    SetItemImage(AssetBundleName.background, jacketMaterial.image_resource_name);
                    break;
                    default:
                    break;

                }

            }
            else if (mRewardDetail.m_item_id != 0
               && mRewardDetail.m_jacket_material_id == 0)
            {

                jacketImage.gameObject.SetActive(false);
                itemImage.gameObject.SetActive(true);

                // item icon
                MItem mItem = MasterData.GetMItem(mRewardDetail.m_item_id);
                itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + mItem.image_resource_name);

                // reset icon size
                itemImage.SetNativeSize();

            }

            this.title.text = messageBoxItem.title;
            this.body.text = messageBoxItem.body;
            MReward reward = MasterData.GetReward(messageBoxItem.m_reward_id);

            if (reward.num_for_show != 0)
            {
                this.num.text = reward.num_for_show.ToString();
            }
            else
            {
                this.num.text = messageBoxItem.num.ToString();
            }
            DateTime createDate = DateTimeUtil.TimestampToDateTime(messageBoxItem.created_at);
            this.createTime.text = createDate.ToString("yy/MM/dd HH:mm");
            if (messageBox.end_at != 0)
            {
                DateTime timeLimitDate = DateTimeUtil.TimestampToDateTime(messageBoxItem.end_at);
                this.timeLimit.text = timeLimitDate.ToString("yy/MM/dd HH:mm");
            }
            else
            {
                this.timeLimit.text = LanguageJP.PRESENT_ITEM_NOTENDTIME;
            }
        }

        /// <summary>
        /// Shows the jacket image in place of the item image and loads the sprite asynchronously
        /// from the named bundle. A new AssetBundleSpriteSetter is added on every call.
        /// </summary>
        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            jacketImage.gameObject.SetActive(true);
            itemImage.gameObject.SetActive(false);
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(type.ToString(), sourcName, jacketImage);
        }

        /// <summary>
        /// Turns click handling of both buttons on or off. It does not change their look.
        /// </summary>
        public void SetButtonEnable(bool enable)
        {
            this.getPresentBtn.GetComponent<Button>().enabled = enable;
            this.deletePresentBtn.GetComponent<Button>().enabled = enable;
        }

        /// <summary>
        /// 受け取るボタン OnClick
        /// </summary>
        public void GetPresentBtnClicked()
        {
            if (!present.getBtnCanClick)
                return;

            int currentNum = BELLocalPlayerData.GetPackageSpace();
            int maxNum = PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num;

            MRewardDetail mRewardDetail = MasterData.GetRewardDetai(messageBoxItem.m_reward_id);

            if (mRewardDetail.m_item_id == 0)
            {
                MJacketMaterial jacketMaterial = MasterData.GetMJacketMaterial(mRewardDetail.m_jacket_material_id);
                // Space needed is the material's space times the present count. For example, space
                // 2 and count 3 need 6; with 95 used of 100, 95 + 6 = 101 exceeds the limit, so
                // the full dialog opens and no request is sent.
                int giftNum = jacketMaterial.space * messageBoxItem.num;
                // The equality test also stops a gift when the package is exactly full, even when
                // giftNum is 0.
                if (currentNum == maxNum || (currentNum + giftNum) > maxNum)
                {
                    present.ShowFullPackage();

                    return;
                }

            }

            BELMailReceiveLogic mailReceiveLogic = gameObject.AddComponent<BELMailReceiveLogic>();
            mailReceiveLogic.sendIDs.Add(messageBoxItem.id);
            mailReceiveLogic.functionDel = ReceiveSuccessHandler;
            mailReceiveLogic.launch = true;

            // Both this cell's buttons and the shared lock stay disabled until
            // ReceiveSuccessHandler runs. The refresh then rebuilds the cell.
            SetButtonEnable(false);
            present.getBtnCanClick = false;
        }
        /// <summary>
		/// 受け取っstate
        /// </summary>
        /// <param name="succeed"></param>
        private void ReceiveSuccessHandler(bool succeed, object obj)
        {
            BELResponse response = obj as BELResponse;

            if (response.API_INFO.ok_count != 0 && response.API_INFO.ng_count == 0)
            {
                GameObject getPresentSuccessDlg = GameObjectFactory.Create("Game/Main/Present/Prefab/GetPresentSuccessDlg", SceneConstant.UIContainer.transform);
                GetPresentSuccessDlg getPresentSuccessController = getPresentSuccessDlg.GetComponent<GetPresentSuccessDlg>();

                bool haveJacket = false;

                MRewardDetail mRewardDetail = MasterData.GetRewardDetai(messageBoxItem.m_reward_id);
                // Marks the success dialog as containing a jacket when this present's reward has a
                // jacket material ID.
                if (mRewardDetail != null && mRewardDetail.m_jacket_material_id != 0)
                {
                    haveJacket = true;
                }
                getPresentSuccessController.GetJacket(haveJacket, response.API_INFO.have_bonus_scenario);
            }
            else
            {
                present.ShowFullPackage();
            }
            present.RefreshPresent();
            //Update header
            Player player = PlayerDataGetter.GetPlayer();
            PlayerLoginInfo playerLoginInfo = player.player_login_info;
            SceneConstant.sceneContainer.header.SetMoneyNum(player.money);
            SceneConstant.sceneContainer.header.SetCoinNum(player.free_coin + player.coin);
            SceneConstant.sceneContainer.header.SetTicketNum(playerLoginInfo.free_ticket_num, PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM, playerLoginInfo.ticket_num);

            present.getBtnCanClick = true;
        }

        /// <summary>
        /// ほしがらないボタン OnClick
        /// </summary>
        public void DeletePresentBtnClicked()
        {
            if (!present.getBtnCanClick)
                return;

            GameObject delPresentDlg = GameObjectFactory.Create("Game/Main/Present/Prefab/DelPresentConfirm", SceneConstant.UIContainer.transform);
            DelPresentConfirm delPresentConfirm = delPresentDlg.GetComponent<DelPresentConfirm>();
            delPresentConfirm.SetData(messageBoxItem.id, messageBoxItem);
            delPresentConfirm.delPresentClick = DelPresent;

        }

        /// <summary>
        /// Sends the delete request with the ID as a string. The buttons and the shared lock stay
        /// disabled until DeleteSuccessHandler runs.
        /// </summary>
        public void DelPresent(int presentID, MessageBox messageBoxItem)
        {
            BELPresentDelLogic delLogic = gameObject.AddComponent<BELPresentDelLogic>();
            delLogic.delID = presentID.ToString();
            delLogic.functionDel = this.DeleteSuccessHandler;
            delLogic.launch = true;

            SetButtonEnable(false);
            present.getBtnCanClick = false;

        }

        /// <summary>
        /// Reloads the grid only on success. It always releases the lock and destroys this cell, so
        /// the disabled buttons are never enabled again.
        /// </summary>
        public void DeleteSuccessHandler(bool success, object obj)
        {
            if (success)
            {
                present.RefreshPresent();
            }

            present.getBtnCanClick = true;
            Destroy(gameObject);
        }

        /// <summary>
        /// リフレッシュアイテムのデータ
        /// </summary>
        /// <param name="present"></param>
        /// <param name="messageBox"></param>
        public void UpdateItem(PresentBoxTemp present, MessageBox messageBox)
        {
            this.SetData(present, messageBox);
        }


    }
}
