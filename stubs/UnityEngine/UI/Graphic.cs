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
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; }
        public virtual Material material { get; set; }
        public RectTransform rectTransform { get; set; }
    }
}
