/*
 * Reads the current story or event progress to decide whether a saved chapter should be loaded,
 * and stores a scenario-finished flag in PlayerPrefs. Access goes through a lazily created static
 * instance.
 */
using UnityEngine;
using Game.Common.Data;
using System;

namespace Game.Scenario
{
    public class ScenarioLoaderChecker : MonoBehaviour
    {
        private const string isScenarioFinished = "IsScenarioFinished";

        private static ScenarioLoaderChecker SCENARIOLOADERCHECKER;

        public static ScenarioLoaderChecker GetInstance()
        {
            if (SCENARIOLOADERCHECKER == null)
            {
                SCENARIOLOADERCHECKER = new ScenarioLoaderChecker();
            }
            return SCENARIOLOADERCHECKER;
        }

        /// <summary>
        /// Returns true only when progress exists and its chapter_status is exactly 1; null
        /// progress or any other status gives false.
        /// </summary>
        public bool CheckIfLoad()
        {
            if (PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress() != null &&
                PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().chapter_status == 1)
            {
                return true;
            }
            return false;
        }

        public bool CheckEventIfLoad()
        {
            if (PlayerDataGetter.GetCurrentEventCharacterProgress() != null &&
                PlayerDataGetter.GetCurrentEventCharacterProgress().chapter_status == 1)
            {
                return true;
            }
            return false;
        }

        public void SetScenarioStatus(bool isFinished)
        {
            // PlayerPrefs has no bool setter, so the flag is stored as 1 for true and 0 for false.
            PlayerPrefs.SetInt(isScenarioFinished, Convert.ToInt32(isFinished));
        }
    }
}
