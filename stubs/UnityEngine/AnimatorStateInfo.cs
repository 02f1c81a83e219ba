// Stand-in for the Unity engine: AnimatorStateInfo.
namespace UnityEngine;

public struct AnimatorStateInfo
{
    private readonly string m_name;
    private readonly string m_layerName;

    internal AnimatorStateInfo(string name, string layerName, float normalizedTime, float speed)
    {
        m_name = name ?? "";
        m_layerName = layerName;
        this.normalizedTime = normalizedTime;
        this.speed = speed;
    }

    public float normalizedTime { get; }
    public float speed { get; }

    public bool IsName(string name) => name == m_name || name == m_layerName + "." + m_name;
}
