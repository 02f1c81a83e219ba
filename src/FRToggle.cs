/*
 * A Toggle with the same per-direction navigation as FRButton but no selection hooks. An Explicit
 * mode picks the first usable selectable from that direction's list. A mode sharing the
 * direction's axis bit uses the built-in search along the toggle's rotated direction, and any
 * other mode gives no neighbour.
 */
using UnityEngine.UI;

public class FRToggle : Toggle
{
    public FRUI.Directions      NavigationDirections;

    public override Selectable FindSelectableOnDown()
    {
        // Up and down test the Vertical bit, so Automatic or Vertical mode searches while
        // Horizontal returns null.
        if (NavigationDirections.Down.Mode == Navigation.Mode.Explicit)
        {
            return ChooseValidSelectable(NavigationDirections.Down.Selectables);
        }
        else if ((NavigationDirections.Down.Mode & Navigation.Mode.Vertical) != Navigation.Mode.None)
        {
            return FindSelectable(transform.rotation * UnityEngine.Vector3.down);
        }
        else
        {
            return null;
        }
    }
    public override Selectable FindSelectableOnLeft()
    {
        // Left and right test the Horizontal bit, so a Vertical-only mode blocks sideways
        // movement.
        if (NavigationDirections.Left.Mode == Navigation.Mode.Explicit)
        {
            return ChooseValidSelectable(NavigationDirections.Left.Selectables);
        }
        else if ((NavigationDirections.Left.Mode & Navigation.Mode.Horizontal) != Navigation.Mode.None)
        {
            return FindSelectable(transform.rotation * UnityEngine.Vector3.left);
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
            return FindSelectable(transform.rotation * UnityEngine.Vector3.right);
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
            return FindSelectable(transform.rotation * UnityEngine.Vector3.up);
        }
        else
        {
            return null;
        }
    }

    Selectable ChooseValidSelectable(Selectable[] selectables)
    {
        // Returns the first entry that is non-null, active in the hierarchy and interactable, so
        // earlier entries take priority; returns null when none qualifies.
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

}
