/*
 * Tracks which direct child of this object holds the EventSystem's current selection, or contains
 * it further down, so that child can be selected again later. Each frame Update climbs from the
 * selected object to the child directly under this transform and stores that child's sibling
 * index. ReselectNextMessage later gives that child back to the EventSystem. A stored index that
 * is out of range, or that names an inactive child, counts as no child, so nothing is selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Remembers which child of this group was last selected, so the screen can select it again when it comes back.
/// </summary>
public class ButtonGroupReselector : MonoBehaviour
{
    /// <summary>
    /// -1 means nothing is remembered. Update only writes this on a match, so the index survives
    /// while the selection is outside the group.
    /// </summary>
    protected int m_lastSelectedChild = -1;

    public bool ValidChild
    {
        get { return ChildAt(m_lastSelectedChild) != null; }
    }

    public void ResetSelected()
    {
        m_lastSelectedChild = -1;
    }

    public virtual void ReselectNextMessage()
    {
        SelectNextButton();
    }

    protected virtual void SelectNextButton()
    {
        GameObject child = ChildAt(m_lastSelectedChild);
        if (child != null && EventSystem.current != null)
        {
            EventSystem.current.SetSelectedGameObject(child);
        }
    }

    private void Update()
    {
        Transform selected = EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null
            ? EventSystem.current.currentSelectedGameObject.transform : null;
        // When the selection lies outside this group, the climb ends at null and the stored index
        // is left unchanged.
        while (selected != null && selected.parent != transform)
        {
            selected = selected.parent;
        }
        for (int i = 0; selected != null && i < transform.childCount; i++)
        {
            if (transform.GetChild(i) == selected)
            {
                m_lastSelectedChild = i;
            }
        }
    }

    private GameObject ChildAt(int index)
    {
        if (index < 0 || index >= transform.childCount || !transform.GetChild(index).gameObject.activeInHierarchy)
        {
            return null;
        }
        return transform.GetChild(index).gameObject;
    }
}
