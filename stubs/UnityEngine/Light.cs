// Stand-in for the Unity engine: Light.
namespace UnityEngine;

public sealed class Light : Behaviour
{
}
