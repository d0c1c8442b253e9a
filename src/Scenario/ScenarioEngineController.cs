/*
 * Adds a scenario component chosen by the global scenario type when the object wakes, then passes
 * it this object's engine and starter references.
 */
using UnityEngine;
using Utage;

namespace Game.Scenario
{
    public class ScenarioEngineController : MonoBehaviour
    {
        public CanvasGroup canvasGroup;

        public AdvEngine advEngine;
        public AdvEngineStarter advEngineStarter;

        [HideInInspector]
        public Scenario scenario;

        void Awake()
        {
            if (ScenarioController.GetInstance().scenarioType == ScenarioType.Normal)
            {
                scenario = this.gameObject.AddComponent<NormalScenario>();
            }
            else
            {
                scenario = this.gameObject.AddComponent<SingleScenario>();
            }

            // The component was created in code just above, so this is where it receives these
            // references.
            scenario.advEngine = advEngine;
            scenario.advEngineStarter = advEngineStarter;
        }
    }
}
