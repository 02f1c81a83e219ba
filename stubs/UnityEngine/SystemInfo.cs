// Stand-in for the Unity engine: SystemInfo (plain values the host may set).
namespace UnityEngine;

public sealed class SystemInfo
{
    public static bool supportsImageEffects { get; set; } = true;
}
