// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class UITransitioner : MonoBehaviour
{
    public UIScreen CurrentScreen { get; set; }
    public bool IsTransitioning { get; set; }
    public void Transition(UITransitioner.TransitionType type, UIScreen from, UIScreen to) { throw new System.NotImplementedException(); }

    public enum TransitionType
    {
        Immediate,
        Forward,
        Backward,
    }
}
