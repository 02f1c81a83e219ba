using UnityEngine;

/// <summary>
/// A row of the skin table: the skin, its ship, its name key, its art and the gems a duplicate of it is worth.
/// </summary>
public class SkinData
{
    public SkinData(SkinType type, string ship, string name, string prizeIcon, string topLeaderboard, Vector2 topLeaderboardOffsetUV, int duplicateValue)
    {
        Type = type;
        Ship = ship;
        Name = name;
        PrizeIcon = new ResourcesObject(prizeIcon);
        TopLeaderboard = new ResourcesObject(topLeaderboard);
        TopLeaderboardOffsetUV = topLeaderboardOffsetUV;
        DuplicateValue = duplicateValue;
    }

    public SkinType Type { get; private set; }
    public string Ship { get; private set; }
    public string Name { get; private set; }
    public ResourcesObject PrizeIcon { get; private set; }
    public ResourcesObject TopLeaderboard { get; private set; }
    public Vector2 TopLeaderboardOffsetUV { get; private set; }
    public int DuplicateValue { get; private set; }
}
