// Stand-in for the Unity engine: Animation (legacy); Play records the clip name, nothing is animated.
namespace UnityEngine;

public sealed class Animation : Behaviour
{
    [SerializeField] private string m_clip = "";
    [System.NonSerialized] private string m_playing;

    public string clipName { get { return m_clip; } set { m_clip = value ?? ""; } }
    public bool isPlaying => m_playing != null;

    public string lastPlayed { get; private set; }

    public bool Play() => Play(m_clip);

    public bool Play(string animation)
    {
        m_playing = animation ?? "";
        lastPlayed = m_playing;
        return true;
    }

    public bool IsPlaying(string name) => m_playing == name;
    public void Stop() => m_playing = null;
}
