// Stand-in for the Unity engine: Button (OnSubmit presses it when active and interactable).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Button : Selectable
{
    [Serializable]
    public class ButtonClickedEvent : UnityEvent
    {
    }

    [SerializeField] private ButtonClickedEvent m_onClick = new ButtonClickedEvent();

    protected Button()
    {
    }

    public ButtonClickedEvent onClick { get { return m_onClick; } set { m_onClick = value; } }

    public virtual void OnSubmit(BaseEventData eventData)
    {
        if (IsActive() && IsInteractable())
        {
            m_onClick.Invoke();
        }
    }
}
