// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class AnimationTriggers
    {
        public string normalTrigger { get; set; }
        public string highlightedTrigger { get; set; }
    }
}
