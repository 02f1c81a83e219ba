using MelriLor.Core;
using UnityEngine;

/// <summary>
/// The perks the player owns, with the amount of each, and the perk slots unlocked, kept in PlayerPrefs.
/// </summary>
public class PerkManager : Singleton<PerkManager>
{
    private const string SlotsKey = "PerkSlots";

    /// <summary>
    /// Owned perks raise the experience multiplier for the run.
    /// </summary>
    public void ApplyPerkEffects()
    {
        float multiplier = 1f;
        foreach (PerkData perk in PerkDatabase.Instance.Perks)
        {
            if (PlayerPrefs.HasKey(PerkKey(perk.ShortName)))
            {
                multiplier += perk.ExperienceBonus;
            }
        }
        LevelUpManager.ExperienceMultiplier = multiplier;
    }

    public void RemovePerkEffects()
    {
        Singleton<LevelUpManager>.Instance.ResetMultipliers();
    }

    /// <summary>
    /// Owns the perk and adds amount to it; an amount of 0 only unlocks it.
    /// </summary>
    public void AwardPerk(string shortName, int amount)
    {
        if (PerkDatabase.Instance.GetPerkByShortName(shortName) == null)
        {
            Log.Warning("Cannot award unknown perk! name:" + shortName);
            return;
        }
        string key = PerkKey(shortName);
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + amount);
    }

    /// <summary>
    /// Unlocks the slots up to the given one; slot 0 unlocks the next slot, up to the slots the leveling table gives.
    /// </summary>
    public void AwardPerkSlot(int slot)
    {
        int unlocked = PlayerPrefs.GetInt(SlotsKey, 0);
        int next = System.Math.Min(unlocked + 1, Singleton<LevelUpManager>.Instance.GetPerkSlotUnlockLevels().Count);
        PlayerPrefs.SetInt(SlotsKey, Mathf.Max(unlocked, slot > 0 ? slot : next));
    }

    private static string PerkKey(string shortName)
    {
        return "Perk." + shortName;
    }
}
