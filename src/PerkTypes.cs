using System;

public static class PerkTypes
{
    /// <summary>
    /// A name that is no perk gives PerkType.Invalid.
    /// </summary>
    public static PerkType Convert(string name)
    {
        PerkType type;
        if (Enum.TryParse(name, true, out type) && Enum.IsDefined(typeof(PerkType), type))
        {
            return type;
        }
        return PerkType.Invalid;
    }

    public static PerkType Convert(int value)
    {
        return Enum.IsDefined(typeof(PerkType), value) ? (PerkType)value : PerkType.Invalid;
    }
}
