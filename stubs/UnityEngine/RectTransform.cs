// Stand-in for the Unity engine: RectTransform (anchors, pivot and size; anchoredPosition is kept when anchors or pivot change).
namespace UnityEngine;

public sealed class RectTransform : Transform
{
    public enum Edge
    {
        Left = 0,
        Right = 1,
        Top = 2,
        Bottom = 3,
    }

    internal Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
    internal Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
    internal Vector2 m_sizeDelta = new Vector2(100f, 100f);
    internal Vector2 m_pivot = new Vector2(0.5f, 0.5f);

    internal RectTransform()
    {
    }

    public Vector2 anchorMin { get { return m_anchorMin; } set { Vector2 kept = anchoredPosition; m_anchorMin = value; anchoredPosition = kept; } }
    public Vector2 anchorMax { get { return m_anchorMax; } set { Vector2 kept = anchoredPosition; m_anchorMax = value; anchoredPosition = kept; } }
    public Vector2 pivot { get { return m_pivot; } set { Vector2 kept = anchoredPosition; m_pivot = value; anchoredPosition = kept; } }
    public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }

    public Vector2 anchoredPosition
    {
        get { return (Vector2)m_localPosition - AnchorReference(); }
        set
        {
            Vector2 local = AnchorReference() + value;
            m_localPosition = new Vector3(local.x, local.y, m_localPosition.z);
        }
    }

    public Rect rect
    {
        get
        {
            Vector2 size = Vector2.Scale(ParentRect().size, m_anchorMax - m_anchorMin) + m_sizeDelta;
            return new Rect(-m_pivot.x * size.x, -m_pivot.y * size.y, size.x, size.y);
        }
    }

    public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
    {
        int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
        bool end = edge == Edge.Top || edge == Edge.Right;
        Vector2 min = m_anchorMin;
        Vector2 max = m_anchorMax;
        min[axis] = end ? 1f : 0f;
        max[axis] = end ? 1f : 0f;
        anchorMin = min;
        anchorMax = max;
        Vector2 delta = m_sizeDelta;
        delta[axis] = size;
        m_sizeDelta = delta;
        Vector2 position = anchoredPosition;
        position[axis] = end ? -inset - size * (1f - m_pivot[axis]) : inset + size * m_pivot[axis];
        anchoredPosition = position;
    }

    private Rect ParentRect() => m_parent is RectTransform parentRect ? parentRect.rect : Rect.zero;

    private Vector2 AnchorReference()
    {
        Rect parentRect = ParentRect();
        Vector2 anchor = new Vector2(Mathf.LerpUnclamped(m_anchorMin.x, m_anchorMax.x, m_pivot.x), Mathf.LerpUnclamped(m_anchorMin.y, m_anchorMax.y, m_pivot.y));
        return parentRect.min + Vector2.Scale(parentRect.size, anchor);
    }
}
