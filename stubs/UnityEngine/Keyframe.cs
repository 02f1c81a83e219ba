// Stand-in for the Unity engine: Keyframe.
using System;

namespace UnityEngine;

/// <summary>
/// Only time, value and the two tangents are kept; Unity's Keyframe also carries tangent weights
/// and a weighted mode.
/// </summary>
[Serializable]
public struct Keyframe
{
    [SerializeField] private float m_time;
    [SerializeField] private float m_value;
    [SerializeField] private float m_inTangent;
    [SerializeField] private float m_outTangent;

    public Keyframe(float time, float value)
        : this(time, value, 0f, 0f)
    {
    }

    public Keyframe(float time, float value, float inTangent, float outTangent)
    {
        m_time = time;
        m_value = value;
        m_inTangent = inTangent;
        m_outTangent = outTangent;
    }

    public float time { get { return m_time; } set { m_time = value; } }
    public float value { get { return m_value; } set { m_value = value; } }
    public float inTangent { get { return m_inTangent; } set { m_inTangent = value; } }
    public float outTangent { get { return m_outTangent; } set { m_outTangent = value; } }
}
