/*
 * Serializable per-direction navigation settings: each of the four directions pairs a Unity
 * navigation mode with the selectables it may move to.
 */
using System;
using UnityEngine.UI;

/// <summary>Per-direction navigation settings for FRButton and FRToggle.</summary>
public static class FRUI
{
    [Serializable]
    public class Directions
    {
        public FRUI.NavigationDirection Up;
        public FRUI.NavigationDirection Down;
        public FRUI.NavigationDirection Left;
        public FRUI.NavigationDirection Right;
    }

    [Serializable]
    public class NavigationDirection
    {
        public Navigation.Mode Mode;
        public Selectable[] Selectables;
    }
}
