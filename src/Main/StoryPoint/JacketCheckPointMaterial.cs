/*
 * Button behaviour for a check-point material icon that uses IconHad's active state as its owned
 * flag. Start hooks up the click handler. When IconHad is hidden, the handler opens a buy dialog
 * from the JacketBuyConfirm prefab path, and its Yes button shows the purchase-complete dialog.
 * When IconHad is shown, it pushes the JacketAchieveCheckPoint page.
 */
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.StoryPoint
{
    public class JacketCheckPointMaterial : MonoBehaviour
    {
        public GameObject IconHad;

        void Start()
        {
            GetComponent<Button>().onClick.AddListener(jacketOnClickHandler);
        }

        void jacketOnClickHandler()
        {
            if (!IconHad.activeSelf)
            {
                PopupDlgController.Popup(LanguageJP.BUY_DLG_TITLE, "Game/Main/StoryPage/Prefab/JacketBuyConfirm", new List<ConfirmButton>()
                {
                    new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.JACKET_BUY, JacketBuyComplete, true,true),
                    new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN,null,true,true)
                });
            }
            else
            {
                StackViewFactory.Create("Game/Main/StoryPage/Prefab/JacketAchieveCheckPoint", SceneConstant.sceneContainer.pageContainer);
            }
        }

        /// <summary>
        /// Only shows the completion dialog, whose single button carries the buy label.
        /// </summary>
        void JacketBuyComplete()
        {
            PopupDlgController.Popup(LanguageJP.BUY_COMPLETE_TITLE,
                LanguageJP.BUY_COMPLETE_DLG_DESC, new List<ConfirmButton>()
            {
                 new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.JACKET_BUY)
            },false);
        }

        void OnDestory()
        {
            GetComponent<Button>().onClick.RemoveListener(jacketOnClickHandler);
        }
    }
}
