/*
 * Compares the player's total fan count with the target in ScenarioCheckPoint and arranges the
 * page for the reached or not-reached case. Once the target is reached, the check button plays a
 * clear animation; when that animation closes, the checkpoint API runs, and on success the
 * TicketCheck page is stacked. The live button clears the guest list, loads a new one through the
 * API, and then opens the Live page. The MyPage button opens MyPage directly. btnCanClick blocks
 * further check clicks from the first click until the checkpoint API reports back.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using UnityEngine;
using Game.Common.Api.BusinessEntities;
using static Game.Common.Delegate.DelegateConstant;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common.Sound;
using static Game.Scenario.ScenarioData;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Main.StoryPage
{
    public class FanCheckPoint : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// チェックボタン
        /// </summary>
        public UnityEngine.UI.Button checkButton;
        /// <summary>
        /// 未達成面板
        /// </summary>
        public UnityEngine.GameObject notAchievePanel;
        /// <summary>
        /// 未達成
        /// </summary>
        public UnityEngine.GameObject notAchieve;
        /// <summary>
        /// ライブボタン
        /// </summary>
        public UnityEngine.UI.Button liveBtn;
        /// <summary>
        /// マイページボタン
        /// </summary>
        public UnityEngine.UI.Button mypageBtn;
        /// <summary>
        /// 現在のファンの数
        /// </summary>
        public UnityEngine.UI.Text currentFan;
        /// <summary>
        /// 達成値Text
        /// </summary>
        public UnityEngine.UI.Text achieveFan;
        /// <summary>
        /// ファンのデグレsider
        /// </summary>
        public UnityEngine.UI.Slider slider;
        /// <summary>
        /// 説明dで、Campaign_Scenarioの世界観の説明
        /// </summary>
        public UnityEngine.UI.Text description;
        /// <summary>
        /// 点ボタンするフラグ
        /// </summary>
        private bool btnCanClick = true;

        /// <summary>
        /// Static, so it outlives this page. Start reads it and clears it at once, so the mission
        /// animation plays only for the first page started after it was set to true.
        /// </summary>
        public static bool isNeedShowAnim = false;

        private void Start()
        {
            // Listeners are added in Start and removed in OnDestroy, so each instance registers
            // its handlers exactly once.
            liveBtn.onClick.AddListener(LiveBtnClickHandler);
            mypageBtn.onClick.AddListener(MypageBtnClickHandler);


            // Recomputed on every Start as the sum of fan_num over the player's character list. An
            // empty list gives 0.
            int totalFan = GetCurrentTotalFanNum();
            this.currentFan.text = totalFan.ToString();
            this.achieveFan.text = ScenarioCheckPoint.fan_num.ToString();
            this.description.text = ScenarioCheckPoint.description;

            this.slider.enabled = false;
            // The ratio is capped at 1 so overshooting still fills the bar. For example, 1500 fans
            // against a target of 1000 gives 1.5, shown as 1. The slider is disabled, so it only
            // displays the ratio and cannot be dragged.
            this.slider.value = UnityEngine.Mathf.Min((float)totalFan / ScenarioCheckPoint.fan_num, 1f);
            // Reaching the target exactly counts as achieved. In this layout the three labels sit
            // 35 units lower on y than in the not-achieved layout, because the not-achieved panel
            // is hidden.
            if (totalFan >= ScenarioCheckPoint.fan_num)
            {
                this.notAchievePanel.SetActive(false);
                this.notAchieve.SetActive(false);
                this.checkButton.gameObject.SetActive(true);
                this.currentFan.transform.localPosition = new UnityEngine.Vector3(86, 65, 0);
                this.slider.transform.localPosition = new UnityEngine.Vector3(0, 7, 0);
                this.achieveFan.transform.localPosition = new UnityEngine.Vector3(147, -39, 0);
            }
            else
            {
                this.notAchievePanel.SetActive(true);
                this.notAchieve.SetActive(true);
                this.checkButton.gameObject.SetActive(false);
                this.currentFan.transform.localPosition = new UnityEngine.Vector3(86, 100, 0);
                this.slider.transform.localPosition = new UnityEngine.Vector3(0, 42, 0);
                this.achieveFan.transform.localPosition = new UnityEngine.Vector3(147, -4, 0);
            }

            // Registered in both layouts. The handler can only be reached when the button is
            // active, which means the target was met.
            this.checkButton.onClick.AddListener(this.CheckButtonOnClickHandler);

            if (isNeedShowAnim)
            {
                // The coroutine waits 0.2 seconds and then creates MissionAnim under the anime
                // effect container. The flag is cleared right away, not after the animation
                // finishes.
                StartCoroutine(ShowAnim());
                isNeedShowAnim = false;
            }
            btnCanClick = true;
        }

        private IEnumerator ShowAnim()
        {
            yield return new WaitForSeconds(0.2f);
            GameObjectFactory.Create("Game/Common/Prefab/MissionAnim", Common.Scene.SceneConstant.animeEffectContainer.transform);
        }


        /// <summary>
        /// 獲得したフアン数
        /// </summary>
        /// <returns></returns>
        private int GetCurrentTotalFanNum()
        {
            int fanTotal = 0;
            List<PlayerCharacter> playerCharacterList = Common.Data.PlayerDataGetter.GetPlayerCharacterList();
            foreach (PlayerCharacter playerCharacter in playerCharacterList)
            {
                fanTotal += playerCharacter.fan_num;
            }
            return fanTotal;
        }

        void OnDestroy()
        {
            this.checkButton.onClick.RemoveListener(this.CheckButtonOnClickHandler);
            liveBtn.onClick.RemoveListener(LiveBtnClickHandler);
            mypageBtn.onClick.RemoveListener(MypageBtnClickHandler);
        }

        /// <summary>
        /// チケット点
        /// </summary>
        private void CheckButtonOnClickHandler()
        {
            // btnCanClick goes false on the first click and becomes true again only in
            // BELScenarioCheckpointCompleteHandler, so a second tap during the animation or the
            // request does nothing.
            if (!btnCanClick)
                return;

            btnCanClick = false;
            GameObject anim = GameObjectFactory.Create("Game/Common/Prefab/MissionClearAnim", Common.Scene.SceneConstant.animeEffectContainer.transform);
            MissionClearAnim clearAnim = anim.GetComponent<MissionClearAnim>();
            // Continues the chain: closing the animation calls CloseMissionClearAnim, which sends
            // the checkpoint API.
            clearAnim.closeHandler = CloseMissionClearAnim;

        }

        /// <summary>
        /// チケット獲得のアニメ終わった後す
        /// </summary>
        private void CloseMissionClearAnim()
        {
            this.SendScenarioCheckpointAPI();
        }

        /// <summary>
        /// チケット点API呼び出し
        /// </summary>
        private void SendScenarioCheckpointAPI()
        {
            // The API logic is attached as a component on this page. The callback is assigned
            // before launch is set.
            BELScenarioCheckpointLogic scenarioCheckpointLogic = this.gameObject.AddComponent<BELScenarioCheckpointLogic>();
            scenarioCheckpointLogic.functionDel = new BELGeneralAPILogic.FunctionDel(BELScenarioCheckpointCompleteHandler);
            scenarioCheckpointLogic.launch = true;

        }

        /// <summary>
        /// チケット点コールバック
        /// </summary>
        /// <param name="success"></param>
        /// <param name="obj"></param>
        private void BELScenarioCheckpointCompleteHandler(bool success, object obj)
        {
            if (success)
            {
                // The TicketCheck page is stacked only on success, but the button is unlocked in
                // either case.
                StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck", Common.Scene.SceneConstant.sceneContainer.pageContainer, true);
            }
            btnCanClick = true;
        }

        private void LiveBtnClickHandler()
        {
            // Clears the stored guest list before a new one is requested.
            Common.GlobalData.PlayerSenceData.hadPKGuestList.Clear();
            LivePKDataInit();
        }

        private void LivePKDataInit()
        {
            
            BELGuestPlayerListLogic guestPlayerListLogic = this.gameObject.AddComponent<BELGuestPlayerListLogic>();
            guestPlayerListLogic.functionDel = new BELGeneralAPILogic.FunctionDel(GuestPlayerLogicCallBack);
            guestPlayerListLogic.launch = true;
        }

        private void GuestPlayerLogicCallBack(bool success, object obj)
        {
            // On failure no page is opened and this page stays as it is.
            if (success == false) return;
            StackViewFactory.Create("Game/Main/Live/Prefab/Live", Common.Scene.SceneConstant.sceneContainer.pageContainer, true);
        }

        private void MypageBtnClickHandler()
        {
            StackViewFactory.Create("Game/Main/MyPage/Prefab/MyPage", Common.Scene.SceneConstant.sceneContainer.pageContainer, true);
        }
        
    }
}
