using System.Collections.Generic;

/// <summary>
/// One row of the leveling table: the level, the experience needed to reach it, and its rewards.
/// </summary>
public class LevelUpLevel
{
    public LevelUpLevel(int number, int experienceRequired, List<GameReward> rewards)
    {
        Number = number;
        ExperienceRequired = experienceRequired;
        Rewards = rewards;
    }

    public int Number { get; private set; }
    public int ExperienceRequired { get; private set; }
    public List<GameReward> Rewards { get; private set; }
}
