/// <summary>
/// The perks; older server messages send the number of the perk.
/// </summary>
public enum PerkType
{
    Invalid = -1,
    CoinMagnet,
    ShardFinder,
    ExperienceBoost,
}
