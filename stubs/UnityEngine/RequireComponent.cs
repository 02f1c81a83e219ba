// Stand-in for the Unity engine: RequireComponent (AddComponent adds the required components first).
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public sealed class RequireComponent : Attribute
{
    internal readonly Type m_type0;
    internal readonly Type m_type1;

    public RequireComponent(Type requiredComponent) => m_type0 = requiredComponent;

    public RequireComponent(Type requiredComponent, Type requiredComponent2)
    {
        m_type0 = requiredComponent;
        m_type1 = requiredComponent2;
    }
}
