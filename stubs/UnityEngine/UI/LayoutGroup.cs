// Stand-in for the Unity engine: LayoutGroup, the base that lays out the active RectTransform children.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform))]
public abstract class LayoutGroup : UIBehaviour
{
    [SerializeField] private RectOffset m_padding = new RectOffset();
    [SerializeField] private TextAnchor m_childAlignment = TextAnchor.UpperLeft;
    [System.NonSerialized] private List<RectTransform> m_rectChildren = new List<RectTransform>();
    private Vector2 m_totalMinSize;
    private Vector2 m_totalPreferredSize;
    private Vector2 m_totalFlexibleSize;

    protected LayoutGroup()
    {
    }

    /// <summary>
    /// These setters only store the value, while in Unity a changed padding or alignment also marks
    /// the layout dirty so that it is rebuilt.
    /// </summary>
    public RectOffset padding { get { return m_padding; } set { m_padding = value; } }
    public TextAnchor childAlignment { get { return m_childAlignment; } set { m_childAlignment = value; } }

    protected RectTransform rectTransform => transform as RectTransform;

    protected List<RectTransform> rectChildren => m_rectChildren;

    public virtual void CalculateLayoutInputHorizontal()
    {
        m_rectChildren.Clear();
        foreach (Transform child in transform)
        {
            // Children are filtered only by activeInHierarchy in this stub; Unity's LayoutGroup
            // also skips a child whose ILayoutIgnorer reports ignoreLayout.
            if (child is RectTransform rect && child.gameObject.activeInHierarchy)
            {
                m_rectChildren.Add(rect);
            }
        }
    }

    public abstract void CalculateLayoutInputVertical();

    public abstract void SetLayoutHorizontal();

    public abstract void SetLayoutVertical();

    protected float GetTotalMinSize(int axis) => m_totalMinSize[axis];
    protected float GetTotalPreferredSize(int axis) => m_totalPreferredSize[axis];
    protected float GetTotalFlexibleSize(int axis) => m_totalFlexibleSize[axis];

    protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
    {
        m_totalMinSize[axis] = totalMin;
        m_totalPreferredSize[axis] = totalPreferred;
        m_totalFlexibleSize[axis] = totalFlexible;
    }

    protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
    {
        float requiredSpace = requiredSpaceWithoutPadding + (axis == 0 ? m_padding.horizontal : m_padding.vertical);
        float availableSpace = rectTransform.rect.size[axis];
        return (axis == 0 ? m_padding.left : m_padding.top) + (availableSpace - requiredSpace) * GetAlignmentOnAxis(axis);
    }

    protected float GetAlignmentOnAxis(int axis) => axis == 0 ? ((int)m_childAlignment % 3) * 0.5f : ((int)m_childAlignment / 3) * 0.5f;

    protected void SetChildAlongAxis(RectTransform rect, int axis, float pos)
    {
        if (rect != null)
        {
            rect.SetInsetAndSizeFromParentEdge(axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Top, pos, rect.sizeDelta[axis]);
        }
    }

    protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
    {
        if (rect != null)
        {
            rect.SetInsetAndSizeFromParentEdge(axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Top, pos, size);
        }
    }
}
