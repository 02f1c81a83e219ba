// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class FRUI
{

    public class Directions
    {
        public FRUI.NavigationDirection Up;
        public FRUI.NavigationDirection Down;
        public FRUI.NavigationDirection Left;
        public FRUI.NavigationDirection Right;
    }

    public class NavigationDirection
    {
        public Navigation.Mode Mode;
        public Selectable[] Selectables;
    }
}
