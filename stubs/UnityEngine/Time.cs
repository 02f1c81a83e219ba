// Stand-in for the Unity engine: Time, advanced by EngineHost.Frame.
namespace UnityEngine;

public class Time
{
    internal static double s_time;
    internal static double s_unscaledTime;
    internal static double s_fixedTime;
    internal static double s_levelLoadTime;
    internal static float s_deltaTime;
    internal static float s_unscaledDeltaTime;
    internal static int s_frameCount;
    internal static bool s_inFixedStep;
    private static float s_timeScale = 1f;
    private static float s_fixedDeltaTime = 0.02f;

    public static float deltaTime => s_inFixedStep ? s_fixedDeltaTime : s_deltaTime;
    public static float unscaledDeltaTime => s_unscaledDeltaTime;
    /// <summary>
    /// This is the raw frame delta, while Unity averages it over recent frames.
    /// </summary>
    public static float smoothDeltaTime => s_deltaTime;
    public static float time => s_inFixedStep ? (float)s_fixedTime : (float)s_time;
    public static float unscaledTime => (float)s_unscaledTime;
    /// <summary>
    /// This moves only when frames advance, while Unity reads a real clock that also moves within a
    /// frame.
    /// </summary>
    public static float realtimeSinceStartup => (float)s_unscaledTime;
    public static float fixedTime => (float)s_fixedTime;
    public static float timeSinceLevelLoad => (float)(s_time - s_levelLoadTime);
    public static int frameCount => s_frameCount;
    public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0f ? 0f : value; } }
    public static float fixedDeltaTime { get { return s_fixedDeltaTime; } set { s_fixedDeltaTime = value > 0.0001f ? value : 0.0001f; } }

    internal static void Reset()
    {
        s_time = 0;
        s_unscaledTime = 0;
        s_fixedTime = 0;
        s_levelLoadTime = 0;
        s_deltaTime = 0f;
        s_unscaledDeltaTime = 0f;
        s_frameCount = 0;
        s_inFixedStep = false;
        s_timeScale = 1f;
        s_fixedDeltaTime = 0.02f;
    }
}
