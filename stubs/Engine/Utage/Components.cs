// Stand-ins for Utage's other types the game names: the engine starter, the SendMessage command,
// the asset file manager, and the template UI views (a view opens and closes by showing or hiding
// its GameObject).
using UnityEngine;

namespace Utage
{
    // Boots the engine from its scenario files in Utage; here there is nothing to load.
    public class AdvEngineStarter : MonoBehaviour
    {
    }

    // A scenario's SendMessage command, as handed to the game's by-name handler (e.g. OnWait).
    // There is no script engine: a test or run passes one to the handler as the engine would.
    public class AdvCommandSendMessage
    {
        // Set by the handler to hold the scenario at this command.
        public bool IsWait { get; set; }
    }

    public class AssetFileManager
    {
        static AssetFileManager instance;

        public static AssetFileManager GetInstance()
        {
            if (instance == null)
            {
                instance = new AssetFileManager();
            }
            return instance;
        }

        // Frees files no longer in use; nothing is loaded here.
        public void ClearUnuseFile()
        {
        }
    }

    public class UguiView : MonoBehaviour
    {
        // The view to go back to.
        public UguiView PrevView { get; private set; }

        public virtual void Open(UguiView prev)
        {
            PrevView = prev;
            gameObject.SetActive(true);
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
        }
    }

    public class UtageUguiMainGame : UguiView
    {
        // Shows the game view; scenarios are started through AdvEngine.StartGame.
        public void OpenStartGame()
        {
            Open(null);
        }
    }

    public class UtageUguiSaveLoad : UguiView
    {
        public void OpenLoad(UguiView prev)
        {
            Open(prev);
        }
    }

    public class UtageUguiConfig : UguiView
    {
    }

    public class UtageUguiGallery : UguiView
    {
    }
}
