/// <summary>
/// Kinds of reward that can be granted; Invalid is the zero default.
/// </summary>
public enum RewardType
{
    Invalid,
    SoftCurrency,
    HardCurrency,
    Tokens,
    Perk,
    PerkPack,
    PerkPackLarge,
    PerkSlot,
    PowerUp,
    Ships,
    ShipSkins,
    ShipModules,
}
