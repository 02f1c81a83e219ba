using System;
using System.Collections.Generic;
using System.Globalization;
using MelriLor.Core;
using Profile;
using UnityEngine;

/// <summary>
/// The ships and their skins from the table Resources "Data/Skins" (Type, Ship, Name, PrizeIcon, TopLeaderboard,
/// OffsetU, OffsetV, DuplicateValue), and what the player owns of them.
/// </summary>
public class ShipManager : Singleton<ShipManager>
{
    private List<ShipData> m_ships;

    /// <summary>
    /// The gems granted for duplicate skins that the player has not been shown yet.
    /// </summary>
    public int DuplicateSkinValue { get; set; }

    public List<ShipData> Ships
    {
        get
        {
            if (m_ships == null)
            {
                LoadShips();
            }
            return m_ships;
        }
    }

    /// <summary>
    /// The ship the player flies: the first ship of the table.
    /// </summary>
    public ShipData CurrentShip
    {
        get { return Ships[0]; }
    }

    /// <summary>
    /// Unlocks each ship of a comma-separated list of ship ids.
    /// </summary>
    public void AwardShips(string ships, int amount)
    {
        foreach (string id in ships.Split(','))
        {
            ShipData ship = Ships.Find(s => s.Id == id.Trim());
            if (ship == null)
            {
                Log.Warning("Cannot award unknown ship! id:" + id);
                continue;
            }
            ship.Unlocked = true;
        }
    }

    /// <summary>
    /// Unlocks each skin of a comma-separated list of skin ids. A skin the player owns already is paid in gems
    /// (its duplicate value), except while loading a saved profile.
    /// </summary>
    public void AwardSkins(string skins, int amount, string source, bool isLoading)
    {
        foreach (string id in skins.Split(','))
        {
            Skin skin = SkinRewardUtilities.GetSkinReward(id.Trim());
            if (skin == null)
            {
                Log.Warning("Cannot award unknown skin! id:" + id + ", source:" + source);
            }
            else if (!skin.Unlocked)
            {
                skin.Unlocked = true;
            }
            else if (!isLoading)
            {
                PlayerProfile.HardCurrency.Increase(skin.Data.DuplicateValue, ProfileCurrency.ChangeType.Awarded);
                DuplicateSkinValue += skin.Data.DuplicateValue;
            }
        }
    }

    private void LoadShips()
    {
        m_ships = new List<ShipData>();
        TextAsset textFile = Resources.Load("Data/Skins") as TextAsset;
        Data.TSVFileReader reader = new Data.TSVFileReader(textFile.text, true);
        for (int row = 0; row < reader.NumRows; row++)
        {
            string shipId = reader.GetString(row, 1);
            ShipData ship = m_ships.Find(s => s.Id == shipId);
            if (ship == null)
            {
                ship = new ShipData(shipId);
                m_ships.Add(ship);
            }
            Vector2 offset = new Vector2(ParseFloat(reader.GetString(row, 5)), ParseFloat(reader.GetString(row, 6)));
            SkinType type = (SkinType)Enum.Parse(typeof(SkinType), reader.GetString(row, 0));
            ship.Skins.Add(new Skin(new SkinData(type, shipId, reader.GetString(row, 2), reader.GetString(row, 3),
                reader.GetString(row, 4), offset, reader.GetInt(row, 7))));
        }
    }

    private static float ParseFloat(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
