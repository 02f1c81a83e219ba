// Stand-in for the Unity engine: PropertyAttribute.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public abstract class PropertyAttribute : Attribute
{
    protected PropertyAttribute()
    {
    }

    public int order { get; set; }
}
