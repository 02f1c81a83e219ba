// Stand-in for the Unity engine: PreserveAttribute (UnityEngine.Scripting; nothing here strips code).
using System;

namespace UnityEngine.Scripting;

[AttributeUsage(AttributeTargets.All, Inherited = false)]
public class PreserveAttribute : Attribute
{
}
