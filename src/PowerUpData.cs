using UnityEngine;

/// <summary>
/// A power-up from the power-up table. ShortName is the power-up type's name; the icon is a sprite directly under
/// Resources.
/// </summary>
public class PowerUpData
{
    private readonly string m_iconName;

    public PowerUpData(string shortName, string name, string iconName)
    {
        ShortName = shortName;
        Name = name;
        m_iconName = iconName;
    }

    public string ShortName { get; private set; }
    public string Name { get; private set; }

    public Sprite Icon
    {
        get { return Resources.Load<Sprite>(m_iconName); }
    }

    [System.Serializable]
    public class PowerUpUpgradeCost
    {
        public CostType Type;
        public int CostAmount;
    }
}
