/*
 * A Button whose controller and keyboard navigation is set per direction in NavigationDirections,
 * and which can raise an extra onSelected event. Each FindSelectableOn override follows the same
 * rule. Explicit mode returns the first usable selectable from that direction's list. A mode that
 * shares the direction's axis bit falls back to the built-in search along the button's rotated
 * direction, and any other mode gives no neighbour. OnSelect can ask a ScrollViewContentSelector
 * to act on the selection before invoking onSelected, with both steps gated on controllers being
 * enabled.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Scripting;
using UnityEngine.UI;
using MelriLor.Core;

public class FRButton : Button
{
    [Serializable]
    public class ButtonSelectedEvent : UnityEvent { }

    /// <summary>
    /// Read by the four overrides in place of the inherited navigation settings.
    /// </summary>
    public FRUI.Directions      NavigationDirections;

    /// <summary>
    /// Used only by OnSelect. When IsScrollViewSelectable is set, all three references must be
    /// assigned or selection returns before onSelected fires.
    /// </summary>
    public bool IsScrollViewSelectable;
    public Transform ScrollViewGroup;
    public ScrollViewContentSelector Selector;
    public Transform TransformToCenterOn;

	[SerializeField]
    private ButtonSelectedEvent m_OnSelected = new ButtonSelectedEvent();

    /// <summary>
    /// When true, onSelected fires only while controllers are enabled and the pointer is not over a
    /// UI object; when false, it fires on every selection that passes the scroll-view check.
    /// </summary>
    [SerializeField]
    bool m_selectBehaviourOnlyWithController = true;

    public ButtonSelectedEvent onSelected
    {
        get { return m_OnSelected; }
        set { m_OnSelected = value; }
    }

    public override Selectable FindSelectableOnDown()
    {
        // Mode is a flag enum: Automatic contains the Vertical bit, so Automatic and Vertical both
        // search downward, while Horizontal returns null.
        if (NavigationDirections.Down.Mode == Navigation.Mode.Explicit)
        {
            return ChooseValidSelectable(NavigationDirections.Down.Selectables);
        }
        else if ((NavigationDirections.Down.Mode & Navigation.Mode.Vertical) != Navigation.Mode.None)
        {
            return FindSelectable(transform.rotation * Vector3.down);
        }
        else
        {
            return null;
        }
    }
    public override Selectable FindSelectableOnLeft()
    {
        // Left and right test the Horizontal bit instead, so a Vertical-only mode blocks sideways
        // movement.
        if (NavigationDirections.Left.Mode == Navigation.Mode.Explicit)
        {
            return ChooseValidSelectable(NavigationDirections.Left.Selectables);
        }
        else if ((NavigationDirections.Left.Mode & Navigation.Mode.Horizontal) != Navigation.Mode.None)
        {
            return FindSelectable(transform.rotation * Vector3.left);
        }
        else
        {
            return null;
        }
    }
    public override Selectable FindSelectableOnRight()
    {
        if (NavigationDirections.Right.Mode == Navigation.Mode.Explicit)
        {
            return ChooseValidSelectable(NavigationDirections.Right.Selectables);
        }
        else if ((NavigationDirections.Right.Mode & Navigation.Mode.Horizontal) != Navigation.Mode.None)
        {
            return FindSelectable(transform.rotation * Vector3.right);
        }
        else
        {
            return null;
        }
    }
    public override Selectable FindSelectableOnUp()
    {
        if (NavigationDirections.Up.Mode == Navigation.Mode.Explicit)
        {
            return ChooseValidSelectable(NavigationDirections.Up.Selectables);
        }
        else if ((NavigationDirections.Up.Mode & Navigation.Mode.Vertical) != Navigation.Mode.None)
        {
            return FindSelectable(transform.rotation * Vector3.up);
        }
        else
        {
            return null;
        }
    }

    protected Selectable ChooseValidSelectable(Selectable[] selectables)
    {
        // List order is priority: the first entry that exists, is active in the hierarchy and is
        // interactable wins. If none qualifies, there is no neighbour in that direction.
        int count = selectables.Length;
        for (int i = 0; i < count; i++)
        {
            if (selectables[i] != null && selectables[i].gameObject.activeInHierarchy && selectables[i].IsInteractable())
            {
                return selectables[i];
            }
        }

        return null;
    }

    public override void OnSelect(BaseEventData eventData)
    {
        // The base call comes first so the normal selected state is applied even when the steps
        // below return early.
        base.OnSelect(eventData);

        if (IsScrollViewSelectable)
        {
            // A missing reference or disabled controllers end OnSelect here, so onSelected is not
            // invoked either.
            if(ScrollViewGroup == null || Selector == null || TransformToCenterOn == null)
            {
                return;
            }

            if(!Singleton<IOSControllerManager>.Instance.ControllersEnabled)
            {
                return;
            }

            if (Selector != null)
            {
                Selector.SelectTransform(eventData);
            }
        }

        if (m_selectBehaviourOnlyWithController)
        {
            if (!Singleton<IOSControllerManager>.Instance.ControllersEnabled)
            {
                return;
            }

            // Safe guard against the user selecting the button through the UI - the pointer-over flag should be true
            // if they clicked the button.
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
        }

        // The property setter can assign null, hence the check.
        if (m_OnSelected != null)
        {
            m_OnSelected.Invoke();
        }
    }
}
