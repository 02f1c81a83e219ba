// Stand-in for the Unity engine: Light.
namespace UnityEngine;

public sealed class Light : Behaviour
{
    public Color color { get; set; } = Color.white;
    public float intensity { get; set; } = 1f;
}
