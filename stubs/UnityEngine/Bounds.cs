// Stand-in for the Unity engine: Bounds.
using System;

namespace UnityEngine;

[Serializable]
public struct Bounds
{
    [SerializeField] private Vector3 m_center;
    [SerializeField] private Vector3 m_extents;

    public Bounds(Vector3 center, Vector3 size)
    {
        m_center = center;
        m_extents = size * 0.5f;
    }

    public Vector3 center { get { return m_center; } set { m_center = value; } }
    public Vector3 size { get { return m_extents * 2f; } set { m_extents = value * 0.5f; } }
    public Vector3 extents { get { return m_extents; } set { m_extents = value; } }
    public Vector3 min => m_center - m_extents;
    public Vector3 max => m_center + m_extents;

    public bool Contains(Vector3 p)
    {
        Vector3 d = p - m_center;
        return Math.Abs(d.x) <= m_extents.x && Math.Abs(d.y) <= m_extents.y && Math.Abs(d.z) <= m_extents.z;
    }

    public override string ToString() => string.Format("Center: {0}, Extents: {1}", m_center, m_extents);
}
