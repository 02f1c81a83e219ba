using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Lays the active child RectTransforms one after another along the main axis, from the top-left corner,
    /// with padding around them and spacing between them; each child keeps its own size.
    /// </summary>
    public abstract class PPUIHorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField]
        protected float m_spacing;

        [SerializeField]
        protected float m_padding;

        private List<RectTransform> m_children = new List<RectTransform>();

        /// <summary>
        /// Gathers the active children for the axis pass that follows.
        /// </summary>
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            m_children.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                RectTransform child = transform.GetChild(i) as RectTransform;
                if (child != null && child.gameObject.activeInHierarchy)
                {
                    m_children.Add(child);
                }
            }
        }

        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            bool alongMainAxis = (axis == 1) == isVertical;
            float position = m_padding;
            foreach (RectTransform child in m_children)
            {
                child.anchorMin = new Vector2(0f, 1f);
                child.anchorMax = new Vector2(0f, 1f);
                Vector2 size = child.sizeDelta;
                Vector2 anchored = child.anchoredPosition;
                if (axis == 0)
                {
                    anchored.x = position + size.x * child.pivot.x;
                }
                else
                {
                    anchored.y = -(position + size.y * (1f - child.pivot.y));
                }
                child.anchoredPosition = anchored;

                if (alongMainAxis)
                {
                    position += (axis == 0 ? size.x : size.y) + m_spacing;
                }
            }
        }
    }
}
