// Stand-in for the Unity engine: Selectable; navigation as Unity finds it, selection through EventSystem.current.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

/// <summary>
/// This stub declares none of the pointer, move, select or deselect handler interfaces that Unity's
/// Selectable implements.
/// </summary>
public class Selectable : UIBehaviour
{
    private static readonly List<Selectable> s_list = new List<Selectable>();

    [SerializeField] private Navigation m_navigation = Navigation.defaultNavigation;
    [SerializeField] private AnimationTriggers m_animationTriggers = new AnimationTriggers();
    [SerializeField] private bool m_interactable = true;
    [System.NonSerialized] private bool m_hasSelection;

    protected Selectable()
    {
    }

    public static List<Selectable> allSelectables => s_list;
    public Navigation navigation { get { return m_navigation; } set { m_navigation = value; } }
    public AnimationTriggers animationTriggers { get { return m_animationTriggers; } set { m_animationTriggers = value; } }

    /// <summary>
    /// In Unity a change here also refreshes the transition visuals. This stub only stores the
    /// value and, when it turns false, drops the object from the current selection.
    /// </summary>
    public bool interactable
    {
        get { return m_interactable; }
        set
        {
            if (m_interactable == value)
            {
                return;
            }
            m_interactable = value;
            EventSystem system = EventSystem.current;
            if (!m_interactable && system != null && system.currentSelectedGameObject == gameObject)
            {
                system.SetSelectedGameObject(null);
            }
        }
    }

    public bool hasSelection => m_hasSelection;

    public virtual bool IsInteractable()
    {
        if (!m_interactable)
        {
            return false;
        }
        for (Transform t = transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.enabled)
            {
                if (!group.interactable)
                {
                    return false;
                }
                if (group.ignoreParentGroups)
                {
                    break;
                }
            }
        }
        return true;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        s_list.Add(this);
    }

    protected override void OnDisable()
    {
        s_list.Remove(this);
        m_hasSelection = false;
        base.OnDisable();
    }

    public Selectable FindSelectable(Vector3 dir)
    {
        dir = dir.normalized;
        Vector3 localDir = Quaternion.Inverse(transform.rotation) * dir;
        Vector3 pos = transform.TransformPoint(GetPointOnRectEdge(transform as RectTransform, localDir));
        float maxScore = float.NegativeInfinity;
        Selectable bestPick = null;
        foreach (Selectable selectable in s_list)
        {
            if (selectable == this || selectable == null || !selectable.IsInteractable() || selectable.navigation.mode == Navigation.Mode.None)
            {
                continue;
            }
            RectTransform selectableRect = selectable.transform as RectTransform;
            Vector3 center = selectableRect != null ? (Vector3)selectableRect.rect.center : Vector3.zero;
            Vector3 toSelectable = selectable.transform.TransformPoint(center) - pos;
            float dot = Vector3.Dot(dir, toSelectable);
            if (dot <= 0f)
            {
                continue;
            }
            float score = dot / toSelectable.sqrMagnitude;
            if (score > maxScore)
            {
                maxScore = score;
                bestPick = selectable;
            }
        }
        return bestPick;
    }

    private static Vector3 GetPointOnRectEdge(RectTransform rect, Vector2 dir)
    {
        if (rect == null)
        {
            return Vector3.zero;
        }
        if (dir != Vector2.zero)
        {
            dir /= Mathf.Max(Mathf.Abs(dir.x), Mathf.Abs(dir.y));
        }
        Rect r = rect.rect;
        return r.center + Vector2.Scale(r.size, dir * 0.5f);
    }

    public virtual Selectable FindSelectableOnLeft() => Find(m_navigation.selectOnLeft, Navigation.Mode.Horizontal, Vector3.left);
    public virtual Selectable FindSelectableOnRight() => Find(m_navigation.selectOnRight, Navigation.Mode.Horizontal, Vector3.right);
    public virtual Selectable FindSelectableOnUp() => Find(m_navigation.selectOnUp, Navigation.Mode.Vertical, Vector3.up);
    public virtual Selectable FindSelectableOnDown() => Find(m_navigation.selectOnDown, Navigation.Mode.Vertical, Vector3.down);

    private Selectable Find(Selectable explicitTarget, Navigation.Mode axis, Vector3 direction)
    {
        if (m_navigation.mode == Navigation.Mode.Explicit)
        {
            return explicitTarget;
        }
        return (m_navigation.mode & axis) != 0 ? FindSelectable(transform.rotation * direction) : null;
    }

    public virtual void Select()
    {
        EventSystem system = EventSystem.current;
        if (system != null && !system.alreadySelecting)
        {
            system.SetSelectedGameObject(gameObject);
        }
    }

    public virtual void OnSelect(BaseEventData eventData)
    {
        // Only the flag changes here and in OnDeselect, while Unity also moves the selectable to
        // its selected or normal transition state.
        m_hasSelection = true;
    }

    public virtual void OnDeselect(BaseEventData eventData)
    {
        m_hasSelection = false;
    }
}
