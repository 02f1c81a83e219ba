// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.PCubed
{
    public class GameMessage
    {
        public bool HasPayload { get; set; }
        public PayloadDescription PayloadDescription { get; set; }
        public string GUID { get; set; }
        public IDictionary<string, object> Data { get; set; }
        public void FlagMessageAsRead() { throw new System.NotImplementedException(); }
    }
}
