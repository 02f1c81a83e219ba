// Stand-in for the Unity engine: Debug, routed to EngineHost.LogMessage and the console.
using System;

namespace UnityEngine;

public static class Debug
{
    /// <summary>
    /// Fixed true here; Unity gives false in release player builds.
    /// </summary>
    public static bool isDebugBuild => true;
    public static void Log(object message) => EngineHost.Log(Text(message));
    public static void LogFormat(string format, params object[] args) => EngineHost.Log(string.Format(format, args));
    /// <summary>
    /// Severity becomes a text prefix; Unity records a LogType instead.
    /// </summary>
    public static void LogWarning(object message) => EngineHost.Log("Warning: " + Text(message));
    public static void LogWarningFormat(string format, params object[] args) => EngineHost.Log("Warning: " + string.Format(format, args));
    public static void LogError(object message) => EngineHost.Log("Error: " + Text(message));
    public static void LogErrorFormat(string format, params object[] args) => EngineHost.Log("Error: " + string.Format(format, args));
    public static void LogException(Exception exception) => EngineHost.Log("Error: " + exception);

    public static void Assert(bool condition)
    {
        if (!condition)
        {
            EngineHost.Log("Error: Assertion failed");
        }
    }

    public static void Assert(bool condition, object message)
    {
        if (!condition)
        {
            EngineHost.Log("Error: " + Text(message));
        }
    }

    private static string Text(object message) => message == null ? "Null" : message.ToString();
}
