namespace UnityEngine.UI
{
    /// <summary>
    /// Lays the active children (gathered by the base's horizontal input pass) one after another along the main axis,
    /// from the top-left corner inside the padding, with spacing between them; each child keeps its own size.
    /// </summary>
    public abstract class PPUIHorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField]
        protected float m_spacing;

        /// <summary>
        /// Records the group's size on the axis: the children end to end along the main axis, the largest across.
        /// </summary>
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            bool alongMainAxis = (axis == 1) == isVertical;
            float total = 0f;
            foreach (RectTransform child in rectChildren)
            {
                total = alongMainAxis ? total + child.sizeDelta[axis] : Mathf.Max(total, child.sizeDelta[axis]);
            }
            total += (axis == 0 ? padding.horizontal : padding.vertical) + (alongMainAxis ? m_spacing * Mathf.Max(0, rectChildren.Count - 1) : 0f);
            SetLayoutInputForAxis(total, total, 0f, axis);
        }

        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            bool alongMainAxis = (axis == 1) == isVertical;
            float position = axis == 0 ? padding.left : padding.top;
            foreach (RectTransform child in rectChildren)
            {
                SetChildAlongAxis(child, axis, position);
                if (alongMainAxis)
                {
                    position += child.sizeDelta[axis] + m_spacing;
                }
            }
        }
    }
}
