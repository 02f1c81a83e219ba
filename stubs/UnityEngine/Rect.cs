// Stand-in for the Unity engine: Rect.
using System;

namespace UnityEngine;

[Serializable]
public struct Rect : IEquatable<Rect>
{
    [SerializeField] private float m_x;
    [SerializeField] private float m_y;
    [SerializeField] private float m_width;
    [SerializeField] private float m_height;

    public Rect(float x, float y, float width, float height)
    {
        m_x = x;
        m_y = y;
        m_width = width;
        m_height = height;
    }

    public static Rect zero => new Rect(0f, 0f, 0f, 0f);
    public float x { get { return m_x; } set { m_x = value; } }
    public float y { get { return m_y; } set { m_y = value; } }
    public float width { get { return m_width; } set { m_width = value; } }
    public float height { get { return m_height; } set { m_height = value; } }
    public Vector2 position => new Vector2(m_x, m_y);
    public Vector2 size => new Vector2(m_width, m_height);
    public Vector2 center => new Vector2(m_x + m_width / 2f, m_y + m_height / 2f);
    public Vector2 min => new Vector2(xMin, yMin);
    public Vector2 max => new Vector2(xMax, yMax);
    /// <summary>
    /// Read-only here, like position, size, center, min and max; in Unity each of these can be set,
    /// and setting xMin, yMin, xMax or yMax moves that edge and keeps the opposite one.
    /// </summary>
    public float xMin => m_x;
    public float yMin => m_y;
    public float xMax => m_x + m_width;
    public float yMax => m_y + m_height;
    public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
    public static bool operator ==(Rect lhs, Rect rhs) => lhs.Equals(rhs);
    public static bool operator !=(Rect lhs, Rect rhs) => !lhs.Equals(rhs);
    public override bool Equals(object other) => other is Rect r && Equals(r);
    public bool Equals(Rect other) => m_x == other.m_x && m_y == other.m_y && m_width == other.m_width && m_height == other.m_height;
    public override int GetHashCode() => HashCode.Combine(m_x, m_y, m_width, m_height);
    public override string ToString() => string.Format(Vector3.Format, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_x, m_y, m_width, m_height);
}
