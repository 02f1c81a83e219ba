// Stand-in for the Unity engine: QualitySettings (plain values the host may set).
namespace UnityEngine;

public sealed class QualitySettings
{
    public static ColorSpace activeColorSpace { get; set; } = ColorSpace.Gamma;
}
