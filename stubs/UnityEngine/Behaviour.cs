// Stand-in for the Unity engine: Behaviour, a component that can be enabled and disabled.
namespace UnityEngine;

public class Behaviour : Component
{
    [SerializeField] internal bool m_enabled = true;
    [System.NonSerialized] internal bool m_enableCalled;

    public bool enabled
    {
        get { return m_enabled; }
        set
        {
            if (m_enabled != value)
            {
                m_enabled = value;
                World.ReconcileComponent(this);
            }
        }
    }

    public bool isActiveAndEnabled => m_enableCalled && !m_destroyed;
}
