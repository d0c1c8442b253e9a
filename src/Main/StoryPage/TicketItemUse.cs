/*
 * Row shown when free tickets are gone but ticket items remain: it shows the recovery tip and, on
 * click, opens TicketRecoverPopup on the UI container.
 */
using UnityEngine;
using Game.Common.Factory;
using UnityEngine.UI;
using System;
using Game.Common.Sound;
using Game.Common.Api.BusinessEntities;
using Game.Common.Scene;
using Game.Common.GlobalData;
using Game.Common.Data;
using Game.Main.Shop;
using Game.Common.Api.Model;
using Game.Common.Language;

namespace Game.Main.StoryPage
{
    public class TicketItemUse : MonoBehaviour
    {
        #region propertys
        public Button UseBtn;
        public Text desp;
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
            UseBtn.onClick.AddListener(this.UseBtnOnClickHandler);
            SetStaticText();
        }

        private void SetStaticText()
        {
            desp.text = LanguageJP.STORY_TICKET_RECOVER_TIP;
        }

        /// <summary>
        /// The popup receives this row, which it destroys after a successful recovery, and
        /// TicketCheck's CheckAndShowTicket as its callback so a new row gets built. This row must
        /// sit under a TicketCheck, because the result of GetComponentInParent is used directly.
        /// </summary>
        private void UseBtnOnClickHandler()
        {
            GameObject go = GameObjectFactory.Create(
                "Game/Main/StoryPage/Prefab/TicketRecoverPopup", 
                SceneConstant.UIContainer.transform);

            TicketCheck ticketCheck = this.gameObject.GetComponentInParent<TicketCheck>();
            TicketRecoverPopup popup = go.GetComponent<TicketRecoverPopup>();
            popup.SetData(this.gameObject);
            
            popup.checkAndShow = ticketCheck.CheckAndShowTicket;
        }

        #endregion
        #region User define

        #endregion

        #region Destory
        private void OnDestory()
        {
            UseBtn.onClick.RemoveListener(this.UseBtnOnClickHandler);
        }
        #endregion
    }
}
