/*
 * Reads the DailyMissionRewards table once, on first use. Loyalty rows go into a list in table
 * order; every other row becomes a perk entry keyed by a pack number. Loyalty rewards are looked
 * up by streak index. A pack is expanded into one Perk reward per matching entry, and a large pack
 * triples each amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelriLor.Core;

/// <summary>
/// The loyalty rewards by streak day and the perk packs, from the DailyMissionRewards table.
/// </summary>
public class DailyMissionRewardsManager : Singleton<DailyMissionRewardsManager>
{
    private const int LargePackMultiplier = 3;

    private List<GameReward> m_loyalty;
    private List<KeyValuePair<int, GameReward>> m_packs;

    /// <summary>A streak past the table's end keeps the last day's reward.</summary>
    public GameReward GetLoyaltyGameReward(int rewardIndex)
    {
        Load();
        // The index is clamped at both ends. For example, index 9 with 7 rows gives row 6, and a
        // negative index gives row 0. An empty loyalty list still indexes 0 and throws.
        return m_loyalty[Math.Max(0, Math.Min(rewardIndex, m_loyalty.Count - 1))];
    }

    /// <summary>A perk pack is opened into its perks; any other reward stands alone.</summary>
    public List<GameReward> PopulateRewards(GameReward reward)
    {
        if (reward.Type == RewardType.PerkPack || reward.Type == RewardType.PerkPackLarge)
        {
            return new List<GameReward>(CreatePerkPack(reward.DataInt, reward.Type == RewardType.PerkPackLarge));
        }
        return new List<GameReward> { reward };
    }

    public IList<GameReward> CreatePerkPack(int packType, bool large = false)
    {
        Load();
        List<GameReward> perks = new List<GameReward>();
        foreach (KeyValuePair<int, GameReward> pack in m_packs)
        {
            if (pack.Key == packType)
            {
                // For example, an entry worth 2 becomes 6 in a large pack. A pack number with no
                // rows gives an empty list.
                perks.Add(new GameReward(RewardType.Perk, pack.Value.DataString, large ? pack.Value.DataInt * LargePackMultiplier : pack.Value.DataInt));
            }
        }
        return perks;
    }

    private void Load()
    {
        if (m_loyalty != null)
        {
            return;
        }

        m_loyalty = new List<GameReward>();
        m_packs = new List<KeyValuePair<int, GameReward>>();
        foreach (string line in Resources.Load<TextAsset>("DailyMissionRewards").text.Split('\n'))
        {
            // A row needs exactly four cells: group, reward type name, string data and an integer.
            // Any other row, blanks included, is skipped. An unknown type name makes Enum.Parse
            // throw.
            string[] cells = line.TrimEnd('\r').Split('\t');
            if (cells.Length != 4)
            {
                continue;
            }

            GameReward reward = new GameReward((RewardType)Enum.Parse(typeof(RewardType), cells[1]), cells[2], int.Parse(cells[3]));
            if (cells[0] == "Loyalty")
            {
                m_loyalty.Add(reward);
            }
            else
            {
                // A non-loyalty group name loses its first four characters and the rest is parsed
                // as the pack number. A rest that is not a number throws.
                m_packs.Add(new KeyValuePair<int, GameReward>(int.Parse(cells[0].Substring(4)), reward));
            }
        }
    }
}
