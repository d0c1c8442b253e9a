/*
 * Full-screen tap target shown after a chapter. Taps call ShowBonus until the controller reports
 * the chapter bonus as shown. The next tap advances the scenario and removes this page; if a
 * StoryResult page exists, it receives the pre-scenario character group and its heart effect is
 * enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Common.Scene;
using Game.Common.Factory;
using Game.Scenario;
using Game.Common.MasterEntities;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Api.Model.PlayerSignIn;
using Game.Common.View;

namespace Game.Main.StoryPage
{
    public class ScenarioContinuePage : MonoBehaviour, IPointerClickHandler
    {
        void Start()
        {
            GameObjectFactory.Create(gameObject.transform);
        }
        public void OnPointerClick(PointerEventData eventData)
        {
		    if (!ScenarioController.GetInstance().isShowChapterBonus) {
			    ScenarioController.GetInstance().ShowBonus();
		    } else {
			    ScenarioController.GetInstance().CheckNextStep();
                // Destroy takes effect at frame end, so the StoryResult lookup below still runs.
                Destroy(gameObject);
                Transform storyResultParenet = SceneConstant.sceneContainer.pageContainer.FindChild("StoryResult");
                if (storyResultParenet != null)
                {
                    StoryResult storyControl = storyResultParenet.GetComponent<StoryResult>();
                    storyControl.SetBeforePlayerCharacterGroup(ScenarioAPISender.GetInstance().beforePlayerCharacterGroup);
                    storyControl.canShowHeartEffect = true;
                }
		    }
        }
    }
}
