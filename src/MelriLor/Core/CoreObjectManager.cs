// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.Core
{
    public static class CoreObjectManager
    {
        public static PayloadDownloader Downloader { get; set; }
        public static ServiceManager ServiceManager { get; set; }
    }
}
