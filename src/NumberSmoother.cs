// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class NumberSmoother : MonoBehaviour
{
    public bool IsInitialised { get; set; }
    public bool IsSmoothing { get; set; }
    public float Duration { get; set; }
    public float ElapsedTime { get; set; }
    public float Current { get; set; }
    public float Target { get; set; }
    public void Initialise(float start, float target, float duration, Action<float> onValueChanged, Action<NumberSmoother> onFinished) { throw new System.NotImplementedException(); }
    public void Play() { throw new System.NotImplementedException(); }
}
