using System.Collections.Generic;
using UnityEngine;

namespace Data
{
    /// <summary>
    /// The game's strings from Resources/Data/StringTable: a key column, then one column per language. The
    /// current language is the player's choice (PlayerPrefs "Language"), English by default.
    /// </summary>
    public class StringTableData
    {
        public const string TablePath = "Data/StringTable";
        public const string LanguageKey = "Language";

        private readonly List<string> m_languages = new List<string>();
        private readonly Dictionary<string, string[]> m_rows = new Dictionary<string, string[]>();

        public StringTableData()
        {
            TextAsset table = Resources.Load<TextAsset>(TablePath);
            string[] lines = table != null ? table.text.Split('\n') : new string[0];
            for (int i = 0; i < lines.Length; i++)
            {
                string[] cells = lines[i].TrimEnd('\r').Split('\t');
                if (i == 0)
                {
                    for (int column = 1; column < cells.Length; column++)
                    {
                        m_languages.Add(cells[column].ToLower());
                    }
                }
                else if (cells[0].Length > 0)
                {
                    m_rows[cells[0]] = cells;
                }
            }
        }

        public string GetCurrentLanguage()
        {
            return PlayerPrefs.GetString(LanguageKey, "english").ToLower();
        }

        /// <summary>
        /// The key's text in the current language, or null when it has none.
        /// </summary>
        public string GetString(string key)
        {
            string[] cells;
            int column = m_languages.IndexOf(GetCurrentLanguage()) + 1;
            if (key == null || column == 0 || !m_rows.TryGetValue(key, out cells) || column >= cells.Length || cells[column].Length == 0)
            {
                return null;
            }
            return cells[column];
        }
    }
}
