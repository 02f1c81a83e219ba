// Stand-in for the Unity engine: RectOffset.
using System;

namespace UnityEngine;

[Serializable]
public class RectOffset
{
    [SerializeField] private int m_left;
    [SerializeField] private int m_right;
    [SerializeField] private int m_top;
    [SerializeField] private int m_bottom;

    public RectOffset()
    {
    }

    public RectOffset(int left, int right, int top, int bottom)
    {
        m_left = left;
        m_right = right;
        m_top = top;
        m_bottom = bottom;
    }

    public int left { get { return m_left; } set { m_left = value; } }
    public int right { get { return m_right; } set { m_right = value; } }
    public int top { get { return m_top; } set { m_top = value; } }
    public int bottom { get { return m_bottom; } set { m_bottom = value; } }
    public int horizontal => m_left + m_right;
    public int vertical => m_top + m_bottom;
}
