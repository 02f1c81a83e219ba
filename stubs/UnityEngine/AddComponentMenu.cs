// Stand-in for the Unity engine: AddComponentMenu.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Class)]
public sealed class AddComponentMenu : Attribute
{
    public AddComponentMenu(string menuName)
        : this(menuName, 0)
    {
    }

    public AddComponentMenu(string menuName, int order)
    {
        componentMenu = menuName;
        componentOrder = order;
    }

    public string componentMenu { get; }

    public int componentOrder { get; }
}
