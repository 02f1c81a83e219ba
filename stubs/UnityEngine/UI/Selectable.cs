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
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; }
        public AnimationTriggers animationTriggers { get; set; }
        public virtual bool IsInteractable() { throw new System.NotImplementedException(); }
        public Selectable FindSelectable(Vector3 dir) { throw new System.NotImplementedException(); }
        public virtual Selectable FindSelectableOnLeft() { throw new System.NotImplementedException(); }
        public virtual Selectable FindSelectableOnRight() { throw new System.NotImplementedException(); }
        public virtual Selectable FindSelectableOnUp() { throw new System.NotImplementedException(); }
        public virtual Selectable FindSelectableOnDown() { throw new System.NotImplementedException(); }
        public virtual void OnSelect(BaseEventData eventData) { throw new System.NotImplementedException(); }
    }
}
