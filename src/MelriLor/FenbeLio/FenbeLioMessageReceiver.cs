// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.FenbeLio
{
    public class FenbeLioMessageReceiver : MelriLor.Core.Singleton<FenbeLioMessageReceiver>
    {
        public bool ShouldRefreshMessages() { throw new System.NotImplementedException(); }
        public void RefreshMessages() { throw new System.NotImplementedException(); }
    }
}
