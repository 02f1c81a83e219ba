// Stand-in for the Unity engine: Toggle.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Toggle : Selectable
{
    [Serializable]
    public class ToggleEvent : UnityEvent<bool>
    {
    }

    public Graphic graphic;

    public ToggleEvent onValueChanged = new ToggleEvent();

    [SerializeField] private bool m_isOn;

    protected Toggle()
    {
    }

    /// <summary>
    /// Unlike Unity, setting this neither updates the graphic's visibility nor notifies a toggle
    /// group.
    /// </summary>
    public bool isOn
    {
        get { return m_isOn; }
        set
        {
            if (m_isOn != value)
            {
                m_isOn = value;
                onValueChanged.Invoke(m_isOn);
            }
        }
    }

    public virtual void OnSubmit(BaseEventData eventData)
    {
        if (IsActive() && IsInteractable())
        {
            isOn = !isOn;
        }
    }
}
