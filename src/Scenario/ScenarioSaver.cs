/*
 * Saves the running scenario by marking it unfinished and storing the backlog text. It then asks
 * the scenario to save and forwards its completion to an optional callback, all through one shared
 * instance.
 */
using UnityEngine;
using Game.Common.Delegate;

namespace Game.Scenario
{
    public class ScenarioSaver
    {
        private static ScenarioSaver SCENARIOSAVER;

        private DelegateConstant.VoidDelegate voidDelegate;

        private Scenario scenario;

        public static ScenarioSaver GetInstance()
        {
            if (SCENARIOSAVER == null)
            {
                SCENARIOSAVER = new ScenarioSaver();
            }
            return SCENARIOSAVER;
        }

        public void Save(Scenario s, DelegateConstant.VoidDelegate v = null)
        {
            scenario = s;
            voidDelegate = v;

            ScenarioLoaderChecker.GetInstance().SetScenarioStatus(false);
            ScenarioBacklog.SaveText(ScenarioBacklog.Text);
            // The handler is attached before Save is called, so a completion signalled during Save
            // still reaches it. A later Save replaces both the stored scenario and the callback.
            scenario.SendScenarioSaveComplete = ScenarioSaveCompleteHandler;
            scenario.Save();
        }

        private void ScenarioSaveCompleteHandler()
        {
            if (voidDelegate != null)
            {
                voidDelegate();
            }
        }
    }
}
