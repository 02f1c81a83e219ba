// Stand-in for the Unity engine: Bounds.
using System;

namespace UnityEngine;

[Serializable]
public struct Bounds : IEquatable<Bounds>
{
    [SerializeField]
    private Vector3 m_center;
    [SerializeField]
    private Vector3 m_extents;

    public Bounds(Vector3 center, Vector3 size)
    {
        m_center = center;
        m_extents = size * 0.5f;
    }

    public Vector3 center { get { return m_center; } set { m_center = value; } }
    public Vector3 size { get { return m_extents * 2f; } set { m_extents = value * 0.5f; } }
    public Vector3 extents { get { return m_extents; } set { m_extents = value; } }
    public Vector3 min { get { return m_center - m_extents; } set { SetMinMax(value, max); } }
    public Vector3 max { get { return m_center + m_extents; } set { SetMinMax(min, value); } }

    public void SetMinMax(Vector3 min, Vector3 max)
    {
        m_extents = (max - min) * 0.5f;
        m_center = min + m_extents;
    }

    public void Encapsulate(Vector3 point)
    {
        SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
    }

    public void Encapsulate(Bounds bounds)
    {
        Encapsulate(bounds.min);
        Encapsulate(bounds.max);
    }

    public void Expand(float amount)
    {
        m_extents += new Vector3(amount, amount, amount) * 0.5f;
    }

    public bool Contains(Vector3 point)
    {
        Vector3 lo = min;
        Vector3 hi = max;
        return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
    }

    public bool Intersects(Bounds bounds)
    {
        return min.x <= bounds.max.x && max.x >= bounds.min.x && min.y <= bounds.max.y && max.y >= bounds.min.y && min.z <= bounds.max.z && max.z >= bounds.min.z;
    }

    public static bool operator ==(Bounds lhs, Bounds rhs) => lhs.center == rhs.center && lhs.extents == rhs.extents;
    public static bool operator !=(Bounds lhs, Bounds rhs) => !(lhs == rhs);

    public override bool Equals(object other) => other is Bounds b && Equals(b);
    public bool Equals(Bounds other) => m_center.Equals(other.m_center) && m_extents.Equals(other.m_extents);
    public override int GetHashCode() => m_center.GetHashCode() ^ (m_extents.GetHashCode() << 2);
    public override string ToString() => string.Format("Center: {0}, Extents: {1}", m_center, m_extents);
}
