// Stand-in for the Unity engine: AnimationCurve (Hermite segments between keys, clamped outside them).
using System;

namespace UnityEngine;

[Serializable]
public class AnimationCurve
{
    [SerializeField] private Keyframe[] m_keys;

    public AnimationCurve()
    {
    }

    public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

    public Keyframe[] keys
    {
        get { return (Keyframe[])Keys.Clone(); }
        set
        {
            m_keys = (Keyframe[])(value ?? new Keyframe[0]).Clone();
            Array.Sort(m_keys, (a, b) => a.time.CompareTo(b.time));
        }
    }

    public int length => Keys.Length;

    private Keyframe[] Keys => m_keys ?? (m_keys = new Keyframe[0]);

    /// <summary>
    /// This stub has no wrap modes and always clamps outside the keys, where Unity can also loop or
    /// ping-pong.
    /// </summary>
    public float Evaluate(float time)
    {
        Keyframe[] keys = Keys;
        if (keys.Length == 0)
        {
            return 0f;
        }
        if (time <= keys[0].time || keys.Length == 1)
        {
            return keys[0].value;
        }
        int i = 1;
        while (i < keys.Length - 1 && keys[i].time < time)
        {
            i++;
        }
        Keyframe k0 = keys[i - 1];
        Keyframe k1 = keys[i];
        float dt = k1.time - k0.time;
        if (time >= k1.time)
        {
            return k1.value;
        }
        if (dt <= 0f || float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
        {
            return k0.value;
        }
        float t = (time - k0.time) / dt;
        float t2 = t * t;
        float t3 = t2 * t;
        return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * k0.outTangent * dt + (t3 - t2) * k1.inTangent * dt + (3f * t2 - 2f * t3) * k1.value;
    }

    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
    {
        float tangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
        return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
    }
}
