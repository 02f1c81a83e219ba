// Stand-in for the Unity engine: HideInInspector.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class HideInInspector : Attribute
{
}
