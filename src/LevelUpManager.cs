/*
 * Builds the level table from the LevelingData TSV resource: column 0 is the level number, column
 * 1 the experience required, and later columns hold coded rewards. It turns distance into
 * experience, adds experience to the player profile level by level, and re-grants the rewards of
 * every level up to a chosen one. Lookups index the list by level minus one, so they depend on
 * rows numbered 1, 2, 3 and so on. ValidateLevelUpData checks that order after loading.
 */
using MelriLor.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelUpManager : Singleton<LevelUpManager> {
    public struct LevelUpReward {
        public int Level;
        public IList<GameReward> Rewards;

        public LevelUpReward(int level, IList<GameReward> rewards) {
            Level = level;
            Rewards = rewards;
        }
    }

    private const int InvalidData = -1;

    // Private fields
    private List<LevelUpLevel> m_levels = new List<LevelUpLevel>();

    public LevelUpManager() { }

    public int MaxPossibleLevel {
        get { return Levels.Count; }
    }

    public bool PlayerAtMaxLevel {
        get {
            return (Profile.PlayerProfile.Experience.CurrentLevel == MaxPossibleLevel);
        }
    }

    public List<LevelUpLevel> Levels {
        get { return m_levels; }
    }


    public static float ExperienceMultiplier {
        get; set;
    }

    // Public Static Functions
    public static int ConvertDistanceToExperience(int distance) {
        // distance / 100 is integer division before the multiply: 250 becomes 2, times 1.5 gives
        // 3; anything under 100 gives 0. ExperienceMultiplier is a static float, so it stays 0
        // until Awake sets it.
        return Mathf.CeilToInt(distance / 100 * ExperienceMultiplier);
    }
    

    // Public Functions
    //================
    public new void Awake() {
        LoadLevelInfoFromFile();
        ExperienceMultiplier = 1.0f;
    }

    public void ResetMultipliers() {
        ExperienceMultiplier = 1.0f;
    }

    public void LoadLevelInfoFromFile() {
        // A new list on each call keeps a reload from appending a second copy of every level.
        m_levels = new List<LevelUpLevel>();
        TextAsset textFile = Resources.Load("Data/LevelingData") as TextAsset;
        Data.TSVFileReader reader = new Data.TSVFileReader(textFile.text, true);
        for (int row = 0; row < reader.NumRows; row++) {
            int level = reader.GetInt(row, 0);

            int experienceReq = reader.GetInt(row, 1);

            // Get all rewards in the rest of the columns
            List<GameReward> rewards = new List<GameReward>();
            for (int i = 2; i < reader.NumColumns; i++) {
                string rewardRaw = reader.GetString(row, i);
                GameReward reward = GenerateGameRewardFromRawData(rewardRaw);
                if (reward != null) {
                    rewards.Add(reward);
                }
            }

            // Rows whose level reads as 0 are dropped along with their parsed rewards.
            if (level != 0) {
                LevelUpLevel newLevel = new LevelUpLevel(level, experienceReq, rewards);
                m_levels.Add(newLevel);
            } else {
                Log.Warning("Cannot read LevelingData, skipping level, invalid data found! level:" + level + ", expReq:" + experienceReq);
            }
        }

        // A failed check is only logged; the levels loaded so far are still used.
        if (!ValidateLevelUpData()) {
            Log.Error("LevelingData did not pass validation! Check information is sequential and correct.");
        }
    }

    public static GameReward GenerateGameRewardFromRawData(string rawData) {
        if (string.IsNullOrEmpty(rawData))
            return null;

        // A leading '0' marks an empty reward cell.
        if (rawData[0] == '0')
            return null;

        GameReward reward = null;

        char rewardType = rawData[0];
        // Drops the type code and the character after it, so "C:50" leaves "50" for parsing.
        rawData = rawData.Remove(0, 2);

        if (rewardType == 'P') {
            // We have a perk
            PerkData perk = PerkDatabase.Instance.GetPerkByEnum(PerkTypes.Convert(rawData));
            if (perk != null) {
                int slotNum = 0;
                reward = new GameReward(RewardType.Perk, perk.ShortName, slotNum);
            } else {
                Log.Warning("Could not find Perk Data! name:" + rawData);
            }
        }
        else if (rewardType == 'U') {
            // We have a power up
            PowerUpData powerUp = PowerUpDatabase.Instance.GetPowerUpByEnum(PowerUpTypes.Convert(rawData));
            if (powerUp != null) {
                int slotNum = 0;

                reward = new GameReward(RewardType.PowerUp, powerUp.ShortName, slotNum);
            } else {
                Log.Warning("Could not find PowerUp Data! name:" + rawData);
            }
        }
        else if (rewardType == 'C') {
            // We have Hard Currency
            int hardCurrencyNum = 0;
            // If parsing fails, hardCurrencyNum stays 0 and a zero-amount currency reward is still
            // returned.
            int.TryParse(rawData, out hardCurrencyNum);

            reward = new GameReward(RewardType.HardCurrency, hardCurrencyNum);
        }
        else if (rewardType == 'S') {
            // We have the activation of a Perk Slot
            reward = new GameReward(RewardType.PerkSlot);
        }
        else {
            Log.Warning("LevelUpManager trying to generate reward from unknown data! code:" + rewardType);
        }

        return reward;
    }


    // LevelUp Functions
    //=================
    public bool ValidateLevelUpData() {
        bool passed = true;

        LevelUpLevel previousLevel = null;
        foreach (LevelUpLevel currLevel in m_levels) {
            if (previousLevel == null) {
                // The first level must be numbered 1. An empty list passes with true.
                passed = currLevel.Number == 1;
                previousLevel = currLevel;
                continue;
            }

            // Each later level must be exactly one above the previous one, so 1, 2, 4 fails at 4.
            if ((currLevel.Number - previousLevel.Number) != 1) {
                passed = false;
                break;
            }
            previousLevel = currLevel;
        }

        return passed;
    }

    public void AddExperience(int newExperience) {
        int expEarned = Profile.PlayerProfile.Experience.Experience;
        expEarned += newExperience;

        int nextLevel = (Profile.PlayerProfile.Experience.CurrentLevel + 1);
        int numLevelsGained = 0;

        // Experience is progress toward the next level and rolls over. Example: level 2 with 30
        // stored, add 100, level 3 needs 50: 130 minus 50 leaves 80; if level 4 needs 100, the
        // loop stops with one level gained and 80 stored. Past the top level the requirement
        // lookup returns 0, so the loop enters, IsValidLevel fails, and the leftover experience is
        // zeroed.
        while (expEarned >= GetExperienceRequiredForLevel(nextLevel)) {
            if (IsValidLevel(nextLevel)) {
                expEarned -= GetExperienceRequiredForLevel(nextLevel);

                if (expEarned < 0) {
                    expEarned = 0;
                    Log.Warning("We miss calculated something! experience should NOT go below zero!");
                }
            }
            else {
                expEarned = 0;
                break;
            }

            ++nextLevel;
            ++numLevelsGained;
        }

        // Caps the gain so the profile level never passes the number of loaded levels.
        if ((Profile.PlayerProfile.Experience.CurrentLevel + numLevelsGained) > MaxPossibleLevel) {
            Log.Warning("We miss calculated something! The player should NOT be able to increase its level above the Max Possible!");
            numLevelsGained = MaxPossibleLevel - Profile.PlayerProfile.Experience.CurrentLevel;
        }

        // Increase the player's level that number of times
        Profile.PlayerProfile.Experience.IncreaseLevel(numLevelsGained);

        // Set the player's new experience 
        Profile.PlayerProfile.Experience.Experience = expEarned;
    }

    public int GetExperienceRequiredForLevel(int level) {
        if (!IsValidLevel(level)) {
            Log.Warning("Cannot get info using invalid level key! key:" + level);
            return 0;
        }

        // Level numbers map to list positions, so level 1 is m_levels[0].
        return m_levels[level - 1].ExperienceRequired;
    }

    public IList<GameReward> GetRewardsFromLevel(int level) {
        if (!IsValidLevel(level)) {
            Log.Warning("Cannot get rewards using invalid level key! key:" + level);
            return null;
        }

        return m_levels[level - 1].Rewards;
    }

    public IList<GameReward> GetRewardsFromLevel(int level, ref IList<LevelUpReward> rewards) {
        if (!IsValidLevel(level)) {
            Log.Warning("Cannot get rewards using invalid level key! key:" + level);
            return null;
        }

        IList<GameReward> gameRewards = m_levels[level - 1].Rewards;

        // A LevelUpReward entry is appended only when the level has at least one reward. The
        // reward list is returned either way.
        if (rewards != null && gameRewards != null && gameRewards.Count > 0) {
            rewards.Add(new LevelUpReward(level, gameRewards));
        }

        return gameRewards;
    }

    public bool IsValidLevel(int level) {
        // Valid levels run from 1 to the number of loaded levels.
        return (level > 0 && level <= MaxPossibleLevel);
    }

    public void ResetToLevel(int newLevel, int newExperience = 0, bool isLoading = false) {
        if (!IsValidLevel(newLevel) || (newExperience < 0)) {
            string errorMsg = string.Format("[level:{0}, exp:{1}]", newLevel, newExperience);
            Log.Warning("Trying to reset the player's level or experience to an invalid values! " + errorMsg);
            return;
        }

        var previousLevelRewards = new List<GameReward>();

        foreach (LevelUpLevel level in m_levels) {
            // The break relies on levels being in ascending order, as validation expects.
            if (level.Number > newLevel) {
                break;
            }

            foreach (GameReward reward in level.Rewards) {
                // Currency, tokens and invalid entries are left out, so a reset re-applies only
                // the unlock-type rewards up to and including newLevel.
                if (reward.Type != RewardType.Invalid &&
                    reward.Type != RewardType.HardCurrency &&
                    reward.Type != RewardType.Tokens) {
                    previousLevelRewards.Add(reward);
                }
            }
        }

        RewardHandler.Instance.ActivateRewards(previousLevelRewards, true, true, isLoading, false, "levelup");

        UIController.Instance.HUD.GarageCurrencyDisplay.ActivateRewards(previousLevelRewards);
    }

    public List<int> GetPerkSlotUnlockLevels() {
        List<int> slotLevels = new List<int>();

        // Reads the file again instead of using m_levels. Here rows with level 0 are not skipped,
        // and a level with two perk-slot codes is listed twice.
        TextAsset textFile = Resources.Load("Data/LevelingData") as TextAsset;
        Data.TSVFileReader reader = new Data.TSVFileReader(textFile.text, true);
        for (int row = 0; row < reader.NumRows; row++) {
            int level = reader.GetInt(row, 0);

            // Get all rewards in the rest of the columns
            for (int i = 2; i < reader.NumColumns; i++) {
                string rewardRaw = reader.GetString(row, i);
                GameReward reward = GenerateGameRewardFromRawData(rewardRaw);
                if (reward != null && reward.Type == RewardType.PerkSlot) {
                    slotLevels.Add(level);
                }
            }
        }

        return slotLevels;
    }
}
