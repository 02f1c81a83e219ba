using UnityEngine;

/// <summary>
/// A skin of a ship: its data and whether the player owns it (kept in PlayerPrefs).
/// </summary>
public class Skin
{
    public Skin(SkinData data)
    {
        Data = data;
    }

    public bool Unlocked
    {
        get { return PlayerPrefs.GetInt("Skin." + Data.Type, 0) != 0; }
        set { PlayerPrefs.SetInt("Skin." + Data.Type, value ? 1 : 0); }
    }

    public string LocalisedName
    {
        get { return UILocalise.GetLocalizedString(Data.Name); }
    }

    public ResourcesObject PrizeIcon
    {
        get { return Data.PrizeIcon; }
    }

    public SkinData Data { get; private set; }
}
