// Stand-in for the Unity engine: WaitForSeconds (scaled time).
namespace UnityEngine;

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float m_seconds;

    public WaitForSeconds(float seconds) => m_seconds = seconds;
}
