// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.Social
{
    public class ScreenRecorder : MelriLor.Core.Singleton<ScreenRecorder>
    {
        public bool ReplayKitAvailable() { throw new System.NotImplementedException(); }
        public bool ReplayKitEnabled() { throw new System.NotImplementedException(); }
        public void StopRecording() { throw new System.NotImplementedException(); }
        public void ToggleRecordingEnabled(bool enabled) { throw new System.NotImplementedException(); }
    }
}
