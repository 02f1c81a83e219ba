// Stands in for the Google Play expansion-file (OBB) downloader plugin. Not Android unless GOOGLE_PLAY_ANDROID=1; the
// expansion folder is GOOGLE_PLAY_EXPANSION_PATH (unset: no storage); a download copies the file GOOGLE_PLAY_OBB_SOURCE.
using System;
using System.IO;

public class GooglePlayDownloader
{
    private const string k_androidSetting = "GOOGLE_PLAY_ANDROID";
    private const string k_pathSetting = "GOOGLE_PLAY_EXPANSION_PATH";
    private const string k_sourceSetting = "GOOGLE_PLAY_OBB_SOURCE";
    private const string k_mainFile = "main.obb";

    public static bool RunningOnAndroid()
    {
        return Environment.GetEnvironmentVariable(k_androidSetting) == "1";
    }

    public static string GetExpansionFilePath()
    {
        return Environment.GetEnvironmentVariable(k_pathSetting);
    }

    /// <summary>The main expansion file in the folder, or null while it is absent.</summary>
    public static string GetMainOBBPath(string expansionFilePath)
    {
        string path = Path.Combine(expansionFilePath, k_mainFile);
        return File.Exists(path) ? path : null;
    }

    /// <summary>Downloads the main expansion file; without a source nothing arrives.</summary>
    public static void FetchOBB()
    {
        string source = Environment.GetEnvironmentVariable(k_sourceSetting);
        string folder = GetExpansionFilePath();
        if (!string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(folder) && File.Exists(source))
        {
            Directory.CreateDirectory(folder);
            File.Copy(source, Path.Combine(folder, k_mainFile), true);
        }
    }
}
