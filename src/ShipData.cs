using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ship and its skins, in the skin table's order; the player owns it once awarded (kept in PlayerPrefs).
/// </summary>
public class ShipData
{
    public ShipData(string id)
    {
        Id = id;
        Skins = new List<Skin>();
    }

    public string Id { get; private set; }
    public List<Skin> Skins { get; private set; }

    public bool Unlocked
    {
        get { return PlayerPrefs.GetInt("Ship." + Id, 0) != 0; }
        set { PlayerPrefs.SetInt("Ship." + Id, value ? 1 : 0); }
    }
}
