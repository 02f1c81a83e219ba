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
    public static class NetworkState
    {
        public static NetworkState.Status CurrentState { get; set; }

        public enum Status
        {
            Online,
            Offline,
            AuthRequired,
        }
    }
}
