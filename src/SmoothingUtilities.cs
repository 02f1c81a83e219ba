// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class SmoothingUtilities
{
    public static SmoothingUtilities.Smoother FloatLerp(MonoBehaviour owner, float from, float to, float duration, Action<float> onValueChanged) { throw new System.NotImplementedException(); }

    public class Smoother
    {
        public float Delay { get; set; }
        public event Action<SmoothingUtilities.Smoother> OnFinished;
        public void Play() { throw new System.NotImplementedException(); }
    }
}
