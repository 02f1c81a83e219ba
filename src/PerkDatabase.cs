/*
 * Loads the perk table once, on the first use of Instance, turning each TSV row into a PerkData,
 * and finds perks by short name or by a PerkType's name.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The perks of the table Resources "Data/Perks": ShortName, Name, Icon and ExperienceBonus.
/// </summary>
public class PerkDatabase
{
    private static PerkDatabase s_instance;

    private readonly List<PerkData> m_perks = new List<PerkData>();

    public static PerkDatabase Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new PerkDatabase();
            }
            return s_instance;
        }
    }

    public List<PerkData> Perks
    {
        get { return m_perks; }
    }

    private PerkDatabase()
    {
        TextAsset textFile = Resources.Load("Data/Perks") as TextAsset;
        Data.TSVFileReader reader = new Data.TSVFileReader(textFile.text, true);
        for (int row = 0; row < reader.NumRows; row++)
        {
            float bonus;
            // A missing or unparsable bonus is left at 0; the invariant culture reads "0.1" the
            // same way on every device locale.
            float.TryParse(reader.GetString(row, 3), NumberStyles.Float, CultureInfo.InvariantCulture, out bonus);
            m_perks.Add(new PerkData(reader.GetString(row, 0), reader.GetString(row, 1), reader.GetString(row, 2), bonus));
        }
    }

    public PerkData GetPerkByEnum(PerkType type)
    {
        return GetPerkByShortName(type.ToString());
    }

    public PerkData GetPerkByShortName(string shortName)
    {
        // Gives null when no perk matches; with duplicate short names, the first row wins.
        return m_perks.Find(perk => perk.ShortName == shortName);
    }
}
