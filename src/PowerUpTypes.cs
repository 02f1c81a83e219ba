using System;

public static class PowerUpTypes
{
    /// <summary>
    /// A name that is no power-up gives PowerUpType.Invalid.
    /// </summary>
    public static PowerUpType Convert(string name)
    {
        PowerUpType type;
        if (Enum.TryParse(name, true, out type) && Enum.IsDefined(typeof(PowerUpType), type))
        {
            return type;
        }
        return PowerUpType.Invalid;
    }
}
