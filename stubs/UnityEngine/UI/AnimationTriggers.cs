// Stand-in for the Unity engine: AnimationTriggers.
using System;

namespace UnityEngine.UI;

[Serializable]
public class AnimationTriggers
{
    [SerializeField] private string m_normalTrigger = "Normal";
    [SerializeField] private string m_highlightedTrigger = "Highlighted";
    [SerializeField] private string m_pressedTrigger = "Pressed";
    [SerializeField] private string m_disabledTrigger = "Disabled";

    public string normalTrigger { get { return m_normalTrigger; } set { m_normalTrigger = value; } }
    public string highlightedTrigger { get { return m_highlightedTrigger; } set { m_highlightedTrigger = value; } }
    public string pressedTrigger { get { return m_pressedTrigger; } set { m_pressedTrigger = value; } }
    public string disabledTrigger { get { return m_disabledTrigger; } set { m_disabledTrigger = value; } }
}
