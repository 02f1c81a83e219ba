// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.Advertising
{
    public class Video
    {
        public Video.AdState State { get; set; }
        public void Show() { throw new System.NotImplementedException(); }

        public enum AdState
        {
            Showing,
        }
    }
}
