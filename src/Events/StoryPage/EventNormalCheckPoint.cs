/*
 * Shows an event checkpoint that requires a score. Start compares the current event character's
 * point total with the checkpoint's required points, fills a capped progress slider, and switches
 * between the reached layout, which offers the check button, and the not-reached layout, which
 * shows a warning. Clearing runs as a chain: check button, mission-clear animation, its close
 * callback, a checkpoint API logic component, and on success the ticket check page. The live and
 * my-page buttons lead to other event pages, and OnDestroy removes every listener Start added.
 */
using UnityEngine;
using Game.Common.Api.Model;
using Game.Common.Api.BusinessEntities;
using Game.Events.Jacket;
using UnityEngine.UI;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Scenario;
using Game.Common.GlobalData;
using Game.Common.Language;

namespace Game.Events.StoryPage
{
    public class EventNormalCheckPoint : MonoBehaviour
    {
        public Button liveBtn;
        public Button checkButton;
        public GameObject notAchievePanel;
        public Button mypageBtn;
        public Text currentFan;
        public Text achieveFan;
        public Slider slider;
        public Image cleared;
        public Text description;
        public Text currentUnit;
        public Text totalUnit;
        public Text warningTxt;
        public GameObject NotAchieve;

        // Use this for initialization
        void Start()
        {
            EventInstance.GetInstance().CreateBgSprite(transform);

            liveBtn.onClick.AddListener(LiveBtnClickHandler);
            mypageBtn.onClick.AddListener(MypageBtnClickHandler);

            int currentCountScore = EventInstance.GetInstance().GetCurrentEventCharacter().point;
            currentFan.text = currentCountScore.ToString();
            achieveFan.text = ScenarioData.ScenarioEventsCheckPoint.point.ToString();
            description.text = ScenarioData.ScenarioEventsCheckPoint.description;
            // Both labels prefix the event's unit name, so they follow whatever unit the event
            // counts in.
            currentUnit.text = "現在の" + EventInstance.GetInstance().GetEvent().unit_name;
            totalUnit.text = "必要" + EventInstance.GetInstance().GetEvent().unit_name;
            // Disabling the component keeps the user from dragging the bar; its value is still set
            // from code below.
            slider.enabled = false;

            // Multiplying by 1f forces float division, which integer division would truncate: 150
            // of 200 gives 0.75 instead of 0, and 300 of 200 is capped at 1.
            slider.value = Mathf.Min(1f * currentCountScore / ScenarioData.ScenarioEventsCheckPoint.point, 1);
            // Meeting the requirement exactly counts as reached: 200 of 200 takes this branch.
            if (currentCountScore >= ScenarioData.ScenarioEventsCheckPoint.point)
            {
                notAchievePanel.SetActive(false);
                checkButton.gameObject.SetActive(true);
                // Each branch sets its own local positions for the two texts and the slider, so
                // moving one of these widgets means editing both branches.
                currentFan.transform.localPosition = new Vector3(96, 63, 0);
                slider.transform.localPosition = new Vector3(0, 5, 0);
                achieveFan.transform.localPosition = new Vector3(147, -50, 0);
            }
            else 
            {
                notAchievePanel.SetActive(true);
                NotAchieve.SetActive(true);
                warningTxt.text = string.Format(LanguageJP.EVENT_CHECK_POINT_WARNING, EventInstance.GetInstance().GetEvent().unit_name);
                checkButton.gameObject.SetActive(false);
                currentFan.transform.localPosition = new Vector3(96, 94, 0);
                slider.transform.localPosition = new Vector3(0, 35, 0);
                achieveFan.transform.localPosition = new Vector3(147, -22, 0);
            }
            // The listener is added in both cases, but when the requirement is not met the button
            // is hidden, so the handler cannot fire.
            checkButton.onClick.AddListener(CheckButtonOnClickHandler);
        }

        void OnDestroy()
        {
            checkButton.onClick.RemoveListener(CheckButtonOnClickHandler);
            liveBtn.onClick.RemoveListener(LiveBtnClickHandler);
            mypageBtn.onClick.RemoveListener(MypageBtnClickHandler);
        }
        #region >>>>>>>>>>>>>>>> ボタンクリック時トリガー

        void CheckButtonOnClickHandler()
        {
            GameObject missionAnim = GameObjectFactory.Create("Game/Common/Prefab/MissionClearAnim",
                SceneConstant.animeEffectContainer.transform);
            MissionClearAnim anim = missionAnim.GetComponent<MissionClearAnim>();
            // The clearing request is sent only when the animation closes, not when the button is
            // pressed.
            anim.closeHandler = CloseMissionClearAnim;
        }

        void CloseMissionClearAnim()
        {
            // チケットがゲットする後、シナリオのチケットページを表示
            SendScenarioCheckpointAPI();
        }

        /**
        * API送信関数
        * */
        void SendScenarioCheckpointAPI()
        {
            // The callback is assigned before launch is set; the result arrives in
            // BELScenarioCheckpointCompleteHandler.
            BELScenarioEventsCheckpointLogic logic = gameObject.AddComponent<BELScenarioEventsCheckpointLogic>();
            logic.functionDel = BELScenarioCheckpointCompleteHandler;
            logic.launch = true;
        }

        /**
        ### チケット入手リクエストのレスポンス受信処理 ###
        **/
        void BELScenarioCheckpointCompleteHandler(bool success, object obj)
        {
            // On failure nothing happens and the player stays on this page.
            if (success)
            {
                StackViewFactory.Create("Game/Events/StoryPage/Prefab/EventTicketCheck",
                    SceneConstant.sceneContainer.pageContainer, true);
            }
        }

        void LiveBtnClickHandler()
        {
            // PlayerSenceData.eventHadPKGuestList is emptied before guests are requested, so the
            // live page does not start with entries left from an earlier run.
            PlayerSenceData.eventHadPKGuestList.Clear();
            LivePKDataInit();
        }

        void LivePKDataInit()
        {
            BELEventLivePKGuestLogic logic = gameObject.AddComponent<BELEventLivePKGuestLogic>();
            logic.functionDel = GuestPlayerLogicCallBack;
            logic.launch = true;
        }
        void GuestPlayerLogicCallBack(bool success, object obj)
        {
            // The live page opens only after the guest request succeeds.
            if (success)
            {
                StackViewFactory.Create("Game/Events/Live/Prefab/EventLive",
                              SceneConstant.sceneContainer.pageContainer, true);
            }
        }

        void MypageBtnClickHandler()
        {
            StackViewFactory.Create("Game/Events/MyPage/Prefab/EventMyPage",
               SceneConstant.sceneContainer.pageContainer, true);
        }
        #endregion
    }
}
