// The game's debug log switch: log lines go to the engine's log only when EnableLog is on
// (Startup/GameDebuger.cs turns it on for debug players).
public static class Debuger
{
    public static bool EnableLog = false;

    public static void Log(object message)
    {
        if (EnableLog)
        {
            UnityEngine.Debug.Log(message);
        }
    }

    public static void LogError(object message)
    {
        if (EnableLog)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
