/*
 * Drives the MyPage buttons shown during the tutorial, steering the player to either the live page
 * or the scenario. Start blocks both buttons for one second. One of the two ShowMyPageOf methods
 * then swaps the sprites, disables both buttons again and hooks a click handler to just one of
 * them. Each path ends by asking TutorialController to destroy this tutorial object.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Util;
using Game.Common.Scene;
using Game.Common.Factory;

namespace Game.Tutorial
{
    /// <summary>
    /// ライブチュートリアルのMYPAGE上の遷移ボタン
    /// </summary>
    public class MyPageTutorial : MonoBehaviour
    {
        public Button scenarioBtn;
        public Button LiveBtn;
        public GameObject arrowContainer;

        /// <summary>
        /// Invoke finds the method by its string name, so renaming TurorialButtonEnable silently
        /// stops the buttons from being re-enabled.
        /// </summary>
        void Start()
        {
            //チュートリアルボタン一時操作不能
            Invoke("TurorialButtonEnable", 1);
        }

        /// <summary>
        /// ライブのみにMYPAGEに遷移する
        /// </summary>
        public void ShowMyPageOfLive()
        {
            //ボタンの状態切り替え
            LiveBtn.GetComponent<Image>().sprite = PrefabImage.Get("Game/Tutorial/Prefab/Image/btn_LIVE");
            scenarioBtn.GetComponent<Image>().sprite = PrefabImage.Get("Game/Tutorial/Prefab/Image/btn_read_scenario_50alpha");

            //ボタン動作切り替え
            LiveBtn.enabled = false;
            scenarioBtn.enabled = false;

            // AddListener stacks, so each call to this method adds one more handler, and a single
            // click would then start that many requests.
            LiveBtn.onClick.AddListener(LiveButtonOnClickHandler);
            
            //矢印作成
            GameObject arrow = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow" , arrowContainer.transform);
            // The container is rotated after the arrow is parented to it, so the arrow inherits
            // the 45-degree tilt.
            arrowContainer.transform.Rotate(new Vector3(0, 0, 45));
        }

        /// <summary>
        /// シナリオのみにMYPAGEに遷移する
        /// </summary>
        public void ShowMyPageOfScenario()
        {
            //ボタンの状態切り替え
            LiveBtn.GetComponent<Image>().sprite = PrefabImage.Get("Game/Tutorial/Prefab/Image/btn_live_50alpha");
            scenarioBtn.GetComponent<Image>().sprite = PrefabImage.Get("Game/Main/MyPage/Prefab/Image/btn_read_Scenario");

            //ボタン動作切り替え
            LiveBtn.enabled = false;
            scenarioBtn.enabled = false;

            scenarioBtn.onClick.AddListener(() =>
                {
                    // A ticket check page opens when no scenario is loaded and the current group
                    // progress is missing or at check point 0; otherwise the scenario starts
                    // directly.
                    if (!Scenario.ScenarioLoaderChecker.GetInstance().CheckIfLoad() && (Common.Data.PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress() == null || Common.Data.PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_check_point_id == 0))
                    {
                        StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck", SceneConstant.sceneContainer.pageContainer, true);
                    }
                    else
                    {
                        new Scenario.ScenarioStarter().Start();
                    }
                    // Runs on both branches, so the tutorial buttons are removed whichever page
                    // opens.
                    TutorialController.getInstance().DestroyMyPageTutorial();
                });
        }


        /// <summary>
        /// live button cllikc event
        /// </summary>
        private void LiveButtonOnClickHandler()
        {
            Game.Common.GlobalData.PlayerSenceData.hadPKGuestList.Clear();
            LivePKDataInit();
        }
        /// <summary>
        /// get live pk list
        /// </summary>
        void LivePKDataInit()
        {
            // Each click adds another request component to this object.
            Common.Api.BusinessEntities.BELGuestPlayerListLogic tmplogic = this.gameObject.AddComponent<Common.Api.BusinessEntities.BELGuestPlayerListLogic>();
            tmplogic.functionDel = GuestPlayerLogicCallBack;
            tmplogic.launch = true;
        }

        /// <summary>
        /// get live pk list back
        /// </summary>
        void GuestPlayerLogicCallBack(bool success,object obj)
        {
            // On failure nothing happens, so the tutorial stays up and the live button can be
            // pressed again.
            if (success)
            {
                StackViewFactory.Create("Game/Main/Live/Prefab/Live", SceneConstant.sceneContainer.pageContainer, true);
                TutorialController.getInstance().DestroyMyPageTutorial();
            }
        }

        //ボタンが一時的に動作しないように制御する
        void TurorialButtonEnable()
        {
            scenarioBtn.enabled = true;
            LiveBtn.enabled = true;
        }
    }
}
