using UnityEngine;
using UnityEngine.UI;
using Game.Common.Api.Model;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Factory;
using Game.Common.Delegate;
using System.Collections.Generic;
using Game.Common.Language;
using Game.Tutorial;
using Game.Common.Data;
using Game.Events.Jacket;

namespace Game.Scenario
{
    public class ScenarioContainer : MonoBehaviour
    {
        public ScenarioSelection scenarioSelection;
        public Button menuButton;
        public Button closeButton;
        public Toggle skipButton;
        public Toggle autoButton;

        private GameObject popupSelection;
        private bool isTutorialSelectBtn;

        void Start()
        {
            #if GAME_DEV || UNITY_EDITOR
            if (GameConstant.IS_DEBUGPLAYER)
            {
                skipButton.gameObject.SetActive(true);
                autoButton.gameObject.SetActive(true);
                skipButton.onValueChanged.AddListener(SkipOnClickHandler);
                autoButton.onValueChanged.AddListener(AutoOnClickHandler); 
            }
            #endif
            this.gameObject.SetActive(false);
            menuButton.onClick.AddListener(MenuOnClickHandler);
            closeButton.onClick.AddListener(CloseOnClickHandler);
        }
        void OnDestroy()
        {
            menuButton.onClick.RemoveListener(MenuOnClickHandler);
            closeButton.onClick.RemoveListener(CloseOnClickHandler);
            if (GameConstant.IS_DEBUGPLAYER)
            {
                skipButton.onValueChanged.RemoveListener(SkipOnClickHandler);
                autoButton.onValueChanged.RemoveListener(AutoOnClickHandler); 
            }
        }
        public void ShowOrHide(bool isShow)
        {
            skipButton.isOn = false;
            autoButton.isOn = false;

            this.gameObject.SetActive(isShow);
        }

        //手數メニュー
        private void MenuOnClickHandler()
        {
            //マイページを
            string myPage = EventInstance.GetInstance().isEvent ? LanguageJP.EVENT_MY_PAGE : LanguageJP.MY_PAGE;

            List<ConfirmButton> confirmButtons = new List<ConfirmButton>();
            confirmButtons.Add(new ConfirmButton(
                ConfirmButtonType.NoBtn,
                LanguageJP.OPTION,
                OptionOnClickHandler,true,true));
            confirmButtons.Add(new ConfirmButton(
                ConfirmButtonType.NoBtn,
                LanguageJP.HISTORY,
                HistoryOnClickHandler, true, true));
            confirmButtons.Add(new ConfirmButton(
                ConfirmButtonType.NoBtn,
                myPage,
                MyPageOnClickHandler, true, ScenarioController.GetInstance().isShowMenu));

            PopupMenuController.Popup(confirmButtons);
        }
        private void SkipOnClickHandler(bool isSelected)
        {
            ScenarioController.GetInstance().Skip(isSelected);
        }
        private void AutoOnClickHandler(bool isSelected)
        {
            ScenarioController.GetInstance().Auto(isSelected);
        }
        private void CloseOnClickHandler()
        {
            ShowOrHideButton(true, false);
            ScenarioController.GetInstance().ShowOrHideLog(false);
        }
        private void OptionOnClickHandler()
        {
            GameObjectFactory.Create(
                                  "Game/Main/StoryPage/Prefab/OptionPopup",
                                  SceneConstant.UIContainer.transform);
        }
        private void HistoryOnClickHandler()
        {
            ShowOrHideButton(false, true);
            ScenarioController.GetInstance().ShowOrHideLog(true);
        }
        public void ShowOrHideButton(bool isShowMenu, bool isShowClose)
        {
            menuButton.gameObject.SetActive(isShowMenu);


#if GAME_DEV || UNITY_EDITOR
            if (GameConstant.IS_DEBUGPLAYER)
            {
                skipButton.gameObject.SetActive(isShowMenu);
                autoButton.gameObject.SetActive(isShowMenu);
            }
#endif

            closeButton.gameObject.SetActive(isShowClose);
        }
        private void MyPageOnClickHandler()
        {
            DestroyAndHide();
            if (ScenarioController.GetInstance().scenarioType == ScenarioType.Normal)
            {
                //保存して、マイページ
                ScenarioController.GetInstance().SaveScenario(ScenarioSaveCompleteHandler);
            }
            else if (EventInstance.GetInstance().isEvent)
            {
                ScenarioController.GetInstance().Leave("Game/Events/MyPage/Prefab/EventMyPage");
            }
            else
            {
                ScenarioController.GetInstance().Leave("Game/Main/MyPage/Prefab/MyPage");
            }
        }
        void ScenarioSaveCompleteHandler()
        {
            ScenarioController.GetInstance().Leave("Game/Main/MyPage/Prefab/MyPage");
        }
        public void DestroyAndHide()
        {
            if (isTutorialSelectBtn && TutorialController.getInstance().isTutorialUser && TutorialController.getInstance().currentPageNum == TutorialPage.S002.ToString())
            {
                TutorialController.getInstance().DestroyTutorialMain();
            }
            if (popupSelection != null)
            {
                Destroy(popupSelection);
            }
            menuButton.enabled = true;
            scenarioSelection.gameObject.SetActive(false);
        }
        void ScenarioChoiceHandler(ScenarioChoice scenarioChoice)
        {
            if (TutorialController.getInstance().isTutorialUser && TutorialController.getInstance().currentPageNum == TutorialPage.S003.ToString())
            {
                TutorialController.getInstance().ShowTutorialMain().ScenarioStepNext();
            }
            ScenarioController.GetInstance().AddChoiceLog(scenarioChoice.message);
            ScenarioController.GetInstance().SendScenarioChoiceAPI(scenarioChoice);
        }
        void ChooseChoice()
        {
            scenarioSelection.sendScenarioSelectionComplete -= ChooseChoice;
            List<ScenarioSelectionButton> scenarioSelections = new List<ScenarioSelectionButton>();
            foreach (ScenarioChoice scenarioChoice in ScenarioData.ScenarioChoiceList)
            {
                scenarioSelections.Add(new ScenarioSelectionButton(
                                                    ScenarioSelectionButtonType.ScenarioWhiteSelectionButton,
                                                    scenarioChoice,
                                                    ScenarioChoiceHandler));
            }
            if (TutorialController.getInstance().isTutorialUser && TutorialController.getInstance().currentPageNum == TutorialPage.S003.ToString())
            {
                PopupSelectionController.Popup(scenarioSelections, TutorialController.getInstance().ShowTutorialMain().btnContainer.transform);
                TutorialController.getInstance().ShowTutorialMain().gameObject.transform.parent = SceneConstant.UIContainer.transform;
                TutorialController.getInstance().ShowTutorialMain().ShowArrowAndText();
                isTutorialSelectBtn = true;
            }
            else
            {
                popupSelection = PopupSelectionController.Popup(scenarioSelections, scenarioSelection.transform);
            }
        }
        public void Choose()
        {
            menuButton.enabled = false;
            scenarioSelection.sendScenarioSelectionComplete += ChooseChoice;
            scenarioSelection.gameObject.SetActive(true);
        }
    }
}
