// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class LevelUpLevel
{
    public LevelUpLevel(int number, int experienceRequired, List<GameReward> rewards) { }
    public int Number { get; set; }
    public int ExperienceRequired { get; set; }
    public List<GameReward> Rewards { get; set; }
}
