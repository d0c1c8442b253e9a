/*
 * Holds the fixed canvas size and a static debug-player flag whose setter also notifies the scene
 * debugger.
 */
using UnityEngine;
using Game.Common.Scene;

/// <summary>
/// Define game constant
/// </summary>
public class GameConstant : MonoBehaviour
{
    // Define canvas size
    public const float CANVAS_WIDTH = 1136;
    public const float CANVAS_HEIGHT = 640;

    private static bool ISDEBUGPLAYER = false;



    public static bool IS_DEBUGPLAYER
    {
        set
        {
            ISDEBUGPLAYER = value;
            // Runs after the field is stored, on every assignment, even when the value is
            // unchanged.
            SceneConstant.gameDebuger.SetDebugPlayer();
        }
        get
        {
            return ISDEBUGPLAYER;
        }
    }

    


}
