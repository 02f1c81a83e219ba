// Stand-in for the Unity engine: AsyncOperation (done from the frame after it was made).
namespace UnityEngine;

public class AsyncOperation : YieldInstruction
{
    private readonly int m_startFrame = Time.frameCount;
    internal bool m_immediate;

    public bool isDone => m_immediate || Time.frameCount > m_startFrame;
    public float progress => isDone ? 1f : 0f;

    public bool allowSceneActivation { get; set; } = true;
}
