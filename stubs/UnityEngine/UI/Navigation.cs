// Stand-in for the Unity engine: Navigation.
using System;

namespace UnityEngine.UI;

[Serializable]
public struct Navigation : IEquatable<Navigation>
{
    [Flags]
    public enum Mode
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
        Automatic = 3,
        Explicit = 4,
    }

    [SerializeField] private Mode m_mode;
    [SerializeField] private Selectable m_selectOnUp;
    [SerializeField] private Selectable m_selectOnDown;
    [SerializeField] private Selectable m_selectOnLeft;
    [SerializeField] private Selectable m_selectOnRight;

    public Mode mode { get { return m_mode; } set { m_mode = value; } }
    public Selectable selectOnUp { get { return m_selectOnUp; } set { m_selectOnUp = value; } }
    public Selectable selectOnDown { get { return m_selectOnDown; } set { m_selectOnDown = value; } }
    public Selectable selectOnLeft { get { return m_selectOnLeft; } set { m_selectOnLeft = value; } }
    public Selectable selectOnRight { get { return m_selectOnRight; } set { m_selectOnRight = value; } }
    public static Navigation defaultNavigation => new Navigation { m_mode = Mode.Automatic };

    public bool Equals(Navigation other)
    {
        return m_mode == other.m_mode && m_selectOnUp == other.m_selectOnUp && m_selectOnDown == other.m_selectOnDown && m_selectOnLeft == other.m_selectOnLeft && m_selectOnRight == other.m_selectOnRight;
    }
}
