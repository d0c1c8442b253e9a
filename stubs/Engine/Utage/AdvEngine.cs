// Stand-in for Utage's AdvEngine, the visual-novel engine component: it loads nothing but takes its
// first frames for its boot load (IsLoading and IsWaitBootLoading true), and a started scenario label
// plays to its end within a few frames. There is no script engine; its managers hold the values the
// game sets.
using System.IO;
using UnityEngine;

namespace Utage
{
    public class AdvEngine : MonoBehaviour
    {
        // Frames a started label takes to play to its end.
        const int PlayFrames = 3;
        // Frames the engine's boot load takes after it starts.
        const int BootFrames = 2;
        const string QuickSaveFile = "utage_quicksave.txt";

        AdvConfig config = new AdvConfig();
        AdvSaveManager saveManager = new AdvSaveManager();
        AdvParamManager param = new AdvParamManager();
        AdvUiManager uiManager = new AdvUiManager();
        AdvBacklogManager backlogManager = new AdvBacklogManager();
        AdvGraphicManager graphicManager = new AdvGraphicManager();
        AdvPage page = new AdvPage();

        string scenarioLabel;
        int framesLeft;
        int bootFramesLeft = BootFrames;
        bool isPlaying;
        bool isEndScenario;

        public AdvConfig Config
        {
            get { return config; }
        }

        public AdvSaveManager SaveManager
        {
            get { return saveManager; }
        }

        public AdvParamManager Param
        {
            get { return param; }
        }

        public AdvUiManager UiManager
        {
            get { return uiManager; }
        }

        public AdvBacklogManager BacklogManager
        {
            get { return backlogManager; }
        }

        public AdvGraphicManager GraphicManager
        {
            get { return graphicManager; }
        }

        public AdvPage Page
        {
            get { return page; }
        }

        // Nothing is loaded here; only the boot load takes its frames.
        public bool IsLoading
        {
            get { return bootFramesLeft > 0; }
        }

        public bool IsWaitBootLoading
        {
            get { return bootFramesLeft > 0; }
        }

        public bool IsEndScenario
        {
            get { return isEndScenario; }
        }

        // The label being played, or last played.
        public string ScenarioLabel
        {
            get { return scenarioLabel; }
        }

        public void StartGame(string label)
        {
            Debug.Log("AdvEngine: start scenario \"" + label + "\"");
            scenarioLabel = label;
            framesLeft = PlayFrames;
            isPlaying = true;
            isEndScenario = false;
        }

        // Saves the place in the scenario (its label) to the data folder.
        public void QuickSave()
        {
            File.WriteAllText(Path.Combine(Application.persistentDataPath, QuickSaveFile), scenarioLabel ?? string.Empty);
        }

        // Plays the quick-saved label again; false when there is no quick save.
        public bool QuickLoad()
        {
            string path = Path.Combine(Application.persistentDataPath, QuickSaveFile);
            if (!File.Exists(path))
            {
                return false;
            }
            StartGame(File.ReadAllText(path));
            return true;
        }

        // Stops the scenario.
        public void Clear()
        {
            isPlaying = false;
            isEndScenario = false;
        }

        void Update()
        {
            if (bootFramesLeft > 0)
            {
                bootFramesLeft--;
                return;
            }
            if (!isPlaying || --framesLeft > 0)
            {
                return;
            }
            isPlaying = false;
            isEndScenario = true;
            Debug.Log("AdvEngine: end of scenario \"" + scenarioLabel + "\"");
        }
    }
}
