/*
 * Popup that turns owned ticket items into free tickets. The arrows pick a count from 1 up to the
 * lower of the owned count and 5, and the labels preview the free ticket total after conversion.
 * The use button attaches a BELRecoverLogic with that count, and its result arrives in
 * SuccessHandler. On success, SuccessHandler runs checkAndShow, updates the header counts and
 * destroys both the originating row and the popup. The creator sets SetData and checkAndShow right
 * after instantiation.
 */
using UnityEngine;
using Game.Common.Factory;
using UnityEngine.UI;
using System;
using Game.Common.Sound;
using Game.Common.Api.BusinessEntities;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.Api.Model;
using Game.Common.Language;
using Game.Tutorial;
using Game.Common.Scene;
using Game.Api.Model.PlayerSignIn;

namespace Game.Main.StoryPage
{
    public class TicketRecoverPopup : MonoBehaviour
    {
        #region propertys
        public Button ticketUseBtn;
        public Button CancelBtn;
        public GameObject notActive;
        public Button LeftArrow;
        public Button RightArrow;
        public Text NowNumber;
        public Text OwnerLabel;
        public Text SaveLabel;
        public Text SpreadLabel;
        private GameObject ticketItemUse;


        private int ownNum = 0;
        public delegate void CheckAndShowTicketDelegate();
        public CheckAndShowTicketDelegate checkAndShow;

        /// <summary>
        /// ChoiceNum is the count to convert; limitNum is the previewed free total, kept equal to
        /// free_ticket_num plus ChoiceNum times ItemValue.
        /// </summary>
        private int ChoiceNum = 1;
        private int ItemValue = 1;
        private int limitNum = 0;
        #endregion

        #region Delegate

        #endregion

        #region Function
        #endregion

        #region Event
        #endregion

        #region override function

        // Use this for initialization
        void Start()
        {
            ticketUseBtn.onClick.AddListener(TicketUseBtnClickHandler);
            CancelBtn.onClick.AddListener(CancelBtnOnClickHandler);
            LeftArrow.onClick.AddListener(LeftArrowOnClick);
            RightArrow.onClick.AddListener(RightArrowOnClick);
            Init();
            // On tutorial page S002 an overlay is shown and cancel is disabled, so using a ticket
            // is the only way out.
            if (TutorialController.getInstance().isTutorialUser
                && TutorialController.getInstance().currentPageNum == TutorialPage.S002.ToString())
            {
                notActive.SetActive(true);
                CancelBtn.enabled = false;
            }
        }

        public void SetData(GameObject go)
        {
            ticketItemUse = go;
        }
        #endregion
        #region User define

        private void Init()
        {
            // Example: with 3 items and 0 free tickets, the popup shows 1 selected and "⇒ 1"; two
            // right clicks reach 3 and "⇒ 3", and the right arrow hides because ChoiceNum equals
            // ownNum.
            ownNum = PlayerDataGetter.GetPlayer().player_login_info.ticket_num;
            OwnerLabel.text = Util.NumberFormat.NumberThreeSprite(PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
            NowNumber.text = ChoiceNum.ToString();
            if (ChoiceNum <= 1)
            {
                this.LeftArrow.gameObject.SetActive(false);
            }
            int freeTicketNum = PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num;
            limitNum = freeTicketNum + 1;
            SaveLabel.text = PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num.ToString();
            SpreadLabel.text = "⇒ " + (PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num + 1).ToString();
            
        }
        private void TicketUseBtnClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap",
                Game.Common.Assetbundle.AssetBundleName.sound.ToString(),
                null);
            // Adding BELRecoverLogic with launch set sends the recover request. The button stays
            // disabled until the answer, so the request cannot be sent twice.
            BELRecoverLogic bEL = this.gameObject.AddComponent<BELRecoverLogic>();
            bEL.itemType = (int)ItemType.TicketRecovery;
            bEL.num = ChoiceNum;
            bEL.functionDel = new BELGeneralAPILogic.FunctionDel(SuccessHandler);
            bEL.launch = true;
            this.ticketUseBtn.enabled = false;
        }
        private void SuccessHandler(bool succeed, object obj)
        {
            // Re-enabled on any result, so a failed request can be sent again; on failure the
            // popup stays open.
            this.ticketUseBtn.enabled = true;
            if (succeed)
            {
                if (checkAndShow != null)
                {
                    // Runs before the row is destroyed, so TicketCheck adds the new row while the
                    // old one still exists; Destroy removes the old one at the end of the frame.
                    checkAndShow();
                }
                //チュートリアルここから
                if (TutorialController.getInstance().isTutorialUser
                    && TutorialController.getInstance().currentPageNum == TutorialPage.S002.ToString())
                {
                    // Sets the tutorial page id directly before moving to the next scenario page.
                    TutorialController.currentPageStr = "S011";
                    TutorialController.getInstance().ShowTutorialMain().ScenarioPageNext();
                }
                //チュートリアルここまで
                SceneConstant.sceneContainer.header.SetTicketNum(
                    PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num,
                    PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM,
                    PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
                Destroy(this.ticketItemUse);
                Destroy(this.gameObject);
            }
        }
        private void CancelBtnOnClickHandler()
        {
            SoundControll.getInstance().CreateSound("cancel",
               Game.Common.Assetbundle.AssetBundleName.sound.ToString(),
               null);
            Destroy(this.gameObject);
        }

        private void LeftArrowOnClick()
        {
            if (ChoiceNum > 1)
            {
                ChoiceNum -= 1;
                NowNumber.text = ChoiceNum.ToString();
                limitNum -= ItemValue;
                SpreadLabel.text = "⇒ " + limitNum;
                if (ChoiceNum == 1)
                {
                    LeftArrow.gameObject.SetActive(false);
                }
                RightArrow.gameObject.SetActive(true);
            }
        }
        private void RightArrowOnClick()
        {
            // Stops at the owned item count or at 5, whichever comes first, and hides the right
            // arrow there; the left arrow hides again at 1.
            if (ChoiceNum < ownNum && ChoiceNum < 5)
            {
                ChoiceNum += 1;
                NowNumber.text = ChoiceNum.ToString();
                limitNum += ItemValue;
                SpreadLabel.text = "⇒ " + limitNum;
                if (ChoiceNum == ownNum || ChoiceNum == 5)
                {
                    RightArrow.gameObject.SetActive(false);
                }
                LeftArrow.gameObject.SetActive(true);
            }
        }
        
        #endregion

        #region Destory

        private void OnDestroy()
        {
            ticketUseBtn.onClick.RemoveListener(TicketUseBtnClickHandler);
            CancelBtn.onClick.RemoveListener(CancelBtnOnClickHandler);
            LeftArrow.onClick.RemoveListener(LeftArrowOnClick);
            RightArrow.onClick.RemoveListener(RightArrowOnClick);
        }
        #endregion
    }
}
