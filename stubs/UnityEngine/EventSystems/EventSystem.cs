// Stand-in for the Unity engine: EventSystem; current is the first enabled one, selection calls OnDeselect/OnSelect on Selectables.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems;

public class EventSystem : UIBehaviour
{
    private static readonly List<EventSystem> s_systems = new List<EventSystem>();
    internal static bool s_pointerOver;

    [System.NonSerialized] private GameObject m_selected;
    [System.NonSerialized] private bool m_selecting;

    public static EventSystem current
    {
        get => s_systems.Count > 0 ? s_systems[0] : null;
        set
        {
            // Any value goes first, null included; Unity logs an error for a system it does not
            // know.
            s_systems.Remove(value);
            s_systems.Insert(0, value);
        }
    }
    public GameObject currentSelectedGameObject => m_selected;
    public bool alreadySelecting => m_selecting;

    protected override void OnEnable()
    {
        base.OnEnable();
        s_systems.Add(this);
    }

    protected override void OnDisable()
    {
        s_systems.Remove(this);
        base.OnDisable();
    }

    public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

    public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
    {
        if (m_selecting)
        {
            Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
            return;
        }
        if (selected == m_selected)
        {
            return;
        }
        m_selecting = true;
        try
        {
            if (m_selected != null)
            {
                // Only Selectables get OnDeselect/OnSelect here; Unity sends these events to every
                // handler component.
                foreach (Selectable selectable in m_selected.GetComponents<Selectable>())
                {
                    if (selectable.isActiveAndEnabled)
                    {
                        selectable.OnDeselect(pointer);
                    }
                }
            }
            m_selected = selected;
            if (selected != null)
            {
                foreach (Selectable selectable in selected.GetComponents<Selectable>())
                {
                    if (selectable.isActiveAndEnabled)
                    {
                        selectable.OnSelect(pointer);
                    }
                }
            }
        }
        finally
        {
            m_selecting = false;
        }
    }

    /// <summary>
    /// A host flag; Unity raycasts.
    /// </summary>
    public bool IsPointerOverGameObject() => s_pointerOver;
    public bool IsPointerOverGameObject(int pointerId) => s_pointerOver;

    internal static void ClearAll()
    {
        s_systems.Clear();
        s_pointerOver = false;
    }
}
