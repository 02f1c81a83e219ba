// Stand-in for the Unity engine: Application (scene loading goes through EngineHost's registered scenes).
using System;
using System.IO;

namespace UnityEngine;

public class Application
{
    /// <summary>
    /// Always true here.
    /// </summary>
    public static bool isPlaying => true;

    public static string persistentDataPath
    {
        get
        {
            string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");
            }
            Directory.CreateDirectory(path);
            return path;
        }
    }

    public static void Quit()
    {
        EngineHost.QuitRequested = true;
        World.ForEachScript(script => Messages.Send(script, "OnApplicationQuit"));
    }

    /// <summary>
    /// Only logs the URL; nothing is opened, unlike Unity.
    /// </summary>
    public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

    public static void LoadLevel(string name) => EngineHost.LoadScene(name, false);
    public static void LoadLevelAdditive(string name) => EngineHost.LoadScene(name, true);
}
