/*
 * Shown after a chapter bonus: the play button runs the bonus scenario described by API_INFO
 * through ScenarioController, and both the close button and the scenario's end callback lead to
 * CloseBtnClickHandler. That handler opens the StoryResult page with the heart effect when
 * is_favor_up is true, otherwise the event or normal ticket check page, and then shows the header
 * that OnEnable hid. SetData must run before either button is pressed, since both handlers read
 * API_INFO.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Api.Model;
using Game.Api.Model.PlayerSignIn;
using Game.Scenario;
using Game.Common.Factory;
using Game.Common.Scene;
namespace Game.Main.StoryPage
{
    public class BonusScenario : MonoBehaviour 
    {
        public Button playScenarioBtn;
        public Button closeBonusScenarioBtn;
        
        private BELAPIInfo API_INFO;
        private PlayerCharacterGroup beforePlayerCharacterGroup;
        
        private void Start()
        {
            this.playScenarioBtn.onClick.AddListener(this.PlayScenarioBtnClickHandler);
            this.closeBonusScenarioBtn.onClick.AddListener(this.CloseBtnClickHandler);
        }
        
        public void SetData(BELAPIInfo API_INFO, PlayerCharacterGroup characterGroup = null)
        {
            this.API_INFO = API_INFO;

            // A null group keeps the one already stored.
            if (characterGroup != null)
            {
                this.beforePlayerCharacterGroup = characterGroup;
            }       
        }
        
        private void PlayScenarioBtnClickHandler()
        {
            // 通常章ボーナス
            ScenarioController.GetInstance().PlaySingle(API_INFO.bonus_scenario_type, API_INFO.bonus_utage_file_path, API_INFO.bonus_utage_file_name, ScenarioEntrance.None, CloseBtnClickHandler, true);
        }

        private void CloseBtnClickHandler()
        {
            // 好感度UPの場合は演出を見る
            if (this.API_INFO.is_favor_up == true)    
            {
                //ストーリーの結果画面表示
                GameObject go = StackViewFactory.Create("Game/Main/StoryPage/Prefab/StoryResult",
                     SceneConstant.sceneContainer.pageContainer, true).gameObject;
                StoryResult storyResult = go.GetComponent<StoryResult>();  
                // Hands on the group stored by SetData, which is null if none was ever given.
                storyResult.SetBeforePlayerCharacterGroup(this.beforePlayerCharacterGroup);
                storyResult.canShowHeartEffect = true;                
            }
            else if (Events.Jacket.EventInstance.GetInstance().isEvent)
            {
                StackViewFactory.Create("Game/Events/StoryPage/Prefab/EventTicketCheck", SceneConstant.sceneContainer.pageContainer, true);
            }
            else
            {
                StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck", SceneConstant.sceneContainer.pageContainer, true);
            }
            SceneConstant.sceneContainer.header.Show();
        }
        
        private void OnEnable()
        {
            SceneConstant.sceneContainer.header.Hide();
        }


    }
}
