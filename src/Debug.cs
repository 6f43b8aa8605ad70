/*
 * Shadows UnityEngine.Debug: because it is declared in the global namespace, it takes precedence
 * over the UnityEngine import, so plain Debug calls in these files land here. Break pauses the
 * editor only in debug builds, and LogError sends its message to the server log.
 */
using UnityEngine;

public static class Debug
{
    public static void Break()
    {
        if (IsEnable())
        {
            UnityEngine.Debug.Break();
        }
    }

    public static void Log(object message)
    {
    }

    public static void Log(object message, Object context)
    {
    }

    public static void LogWarning(object message)
    {
    }

    public static void LogWarning(object message, object context)
    {
    }

    public static void LogError(object message)
    {
        ServerLogUtil.LogError(ESERVER_LOG_CATEGORY.UNITY, ESERVER_LOG_SUBCATEGORY.UNITY_DEVELOPER, "[ERROR]" + message);
    }

    public static void LogError(object message, object context)
    {
    }

    public static void LogAssertion(object message)
    {
    }

    public static void DrawLine(Vector3 vStart, Vector3 vEnd, Color cCol)
    {
    }

    private static bool IsEnable()
    {
        return UnityEngine.Debug.isDebugBuild;
    }
}
