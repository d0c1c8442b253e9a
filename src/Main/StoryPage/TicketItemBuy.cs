/*
 * Row shown when the player has neither free tickets nor ticket items. Start wires the buy button
 * and sets the recovery tip, and a click opens the shop's ticket purchase prefab on the UI
 * container.
 */
using UnityEngine;
using Game.Common.Factory;
using UnityEngine.UI;
using System;
using Game.Common.Sound;
using Game.Common.Api.BusinessEntities;
using Game.Common.Scene;
using Game.Common.Language;

namespace Game.Main.StoryPage
{
    public class TicketItemBuy : MonoBehaviour
    {
        #region propertys

        public Text desp;
        public Button buyBtn;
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
            buyBtn.onClick.AddListener(BuyBtnClickHandler);
            SetStaticText();
        }
        private void SetStaticText()
        {
            desp.text = LanguageJP.STORY_TICKET_RECOVER_TIP;
        }

        /// <summary>
        /// Opens the purchase view above the page; this row stays in place and nothing is refreshed
        /// here.
        /// </summary>
        private void BuyBtnClickHandler()
        {
            GameObject go = GameObjectFactory.Create("Game/Main/Shop/Prefab/TicketBuy", 
                SceneConstant.UIContainer.transform);

        }

        // Update is called once per frame
        void Update()
        {

        }
        #endregion
        #region User define

        #endregion

        #region Destory

        #endregion
    }
}
