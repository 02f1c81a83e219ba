// Stand-in for the Unity engine: AnimationCurve (Hermite segments, clamped outside the keys).
using System;
using System.Collections.Generic;

namespace UnityEngine;

[Serializable]
public class AnimationCurve
{
    [SerializeField]
    private Keyframe[] m_keys;

    public AnimationCurve(params Keyframe[] keys)
    {
        this.keys = keys;
    }

    public AnimationCurve()
    {
        m_keys = new Keyframe[0];
    }

    public Keyframe[] keys
    {
        get { return (Keyframe[])Curve.Clone(); }
        set
        {
            List<Keyframe> sorted = new List<Keyframe>(value ?? new Keyframe[0]);
            sorted.Sort((a, b) => a.time.CompareTo(b.time));
            m_keys = sorted.ToArray();
        }
    }

    public int length => Curve.Length;

    public Keyframe this[int index] => Curve[index];

    private Keyframe[] Curve => m_keys ?? (m_keys = new Keyframe[0]);

    public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));

    public int AddKey(Keyframe key)
    {
        List<Keyframe> list = new List<Keyframe>(Curve);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].time == key.time)
            {
                return -1;
            }
        }
        list.Add(key);
        keys = list.ToArray();
        return Array.IndexOf(m_keys, key);
    }

    public float Evaluate(float time)
    {
        Keyframe[] curve = Curve;
        if (curve.Length == 0)
        {
            return 0f;
        }
        if (time <= curve[0].time)
        {
            return curve[0].value;
        }
        Keyframe last = curve[curve.Length - 1];
        if (time >= last.time)
        {
            return last.value;
        }
        int i = 1;
        while (curve[i].time < time)
        {
            i++;
        }
        Keyframe k0 = curve[i - 1];
        Keyframe k1 = curve[i];
        float dt = k1.time - k0.time;
        if (dt <= 0f || float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
        {
            return k0.value;
        }
        float t = (time - k0.time) / dt;
        float t2 = t * t;
        float t3 = t2 * t;
        float m0 = k0.outTangent * dt;
        float m1 = k1.inTangent * dt;
        return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * m0 + (t3 - t2) * m1 + (-2f * t3 + 3f * t2) * k1.value;
    }

    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
    {
        float tangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
        return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
    }

    public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
    {
        return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
    }

    public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
    {
        return new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));
    }
}
