// Stand-in for the Unity engine: WaitForEndOfFrame (resumes after LateUpdate).
namespace UnityEngine;

public sealed class WaitForEndOfFrame : YieldInstruction
{
}
