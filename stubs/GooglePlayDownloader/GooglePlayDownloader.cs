// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class GooglePlayDownloader
{
    public static bool RunningOnAndroid() { throw new System.NotImplementedException(); }
    public static string GetExpansionFilePath() { throw new System.NotImplementedException(); }
    public static string GetMainOBBPath(string expansionFilePath) { throw new System.NotImplementedException(); }
    public static void FetchOBB() { throw new System.NotImplementedException(); }
}
