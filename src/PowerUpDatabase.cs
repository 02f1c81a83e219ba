/*
 * Loads the power-up table once, on first access to Instance, and keeps each row as a PowerUpData
 * in file order. A lookup by enum goes through the enum value's name, so a table ShortName must
 * spell the enum member exactly, case included, to be found.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The power-ups of the table Resources "Data/PowerUps": ShortName, Name and Icon.
/// </summary>
public class PowerUpDatabase
{
    private static PowerUpDatabase s_instance;

    private readonly List<PowerUpData> m_powerUps = new List<PowerUpData>();

    public static PowerUpDatabase Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new PowerUpDatabase();
            }
            return s_instance;
        }
    }

    private PowerUpDatabase()
    {
        TextAsset textFile = Resources.Load("Data/PowerUps") as TextAsset;
        Data.TSVFileReader reader = new Data.TSVFileReader(textFile.text, true);
        // Columns 0, 1 and 2 of each row give ShortName, Name and the icon name, in that order.
        for (int row = 0; row < reader.NumRows; row++)
        {
            m_powerUps.Add(new PowerUpData(reader.GetString(row, 0), reader.GetString(row, 1), reader.GetString(row, 2)));
        }
    }

    public PowerUpData GetPowerUpByEnum(PowerUpType type)
    {
        return GetPowerUpByShortName(type.ToString());
    }

    public PowerUpData GetPowerUpByShortName(string shortName)
    {
        // Returns the first row whose ShortName matches exactly, or null when none does; when
        // short names repeat, later rows are never returned.
        return m_powerUps.Find(powerUp => powerUp.ShortName == shortName);
    }
}
