// Stand-in for the Unity engine: RenderSettings keeps the scene's ambient light and fog as set.
namespace UnityEngine;

public sealed class RenderSettings
{
    public static Color ambientLight { get; set; }
    public static bool fog { get; set; }
    public static Color fogColor { get; set; }
    public static float fogDensity { get; set; }
}
