using UnityEngine;

/// <summary>
/// A perk from the perk table. ShortName is the perk type's name; the icon is a sprite directly under Resources.
/// </summary>
public class PerkData
{
    private readonly string m_iconName;

    public PerkData(string shortName, string name, string iconName, float experienceBonus)
    {
        ShortName = shortName;
        Name = name;
        m_iconName = iconName;
        ExperienceBonus = experienceBonus;
    }

    public string ShortName { get; private set; }
    public string Name { get; private set; }

    /// <summary>
    /// Added to the experience multiplier while the perk is owned.
    /// </summary>
    public float ExperienceBonus { get; private set; }

    public Sprite Icon
    {
        get { return Resources.Load<Sprite>(m_iconName); }
    }
}
