/*
 * Gathers the player's stored data behind one static entry point: three currencies under separate
 * keys, plus the experience, settings, statistics, new user flow and FenbeLio parts. Every part
 * writes through PlayerPrefs, so its changes wait in memory until Save, or any other call to
 * PlayerPrefs.Save, writes them to disk.
 */
using UnityEngine;

namespace Profile
{
    /// <summary>
    /// The player's profile: each part reads and writes its own PlayerPrefs keys; Save writes them to disk.
    /// </summary>
    public static class PlayerProfile
    {
        /// <summary>
        /// The key strings keep the balances apart; two currencies given the same key would share a
        /// single balance.
        /// </summary>
        private static readonly ProfileCurrency s_softCurrency = new ProfileCurrency("Currency.Soft");
        private static readonly ProfileCurrency s_hardCurrency = new ProfileCurrency("Currency.Hard");
        private static readonly ProfileCurrency s_tokens = new ProfileCurrency("Currency.Tokens");
        private static readonly ProfileExperience s_experience = new ProfileExperience();
        private static readonly ProfileGameSettings s_gameSettings = new ProfileGameSettings();
        private static readonly ProfileGameStatistics s_gameStatistics = new ProfileGameStatistics();
        private static readonly ProfileNUF s_nuf = new ProfileNUF();
        private static readonly ProfileFenbeLio s_fenbeLio = new ProfileFenbeLio();

        public static ProfileCurrency SoftCurrency { get { return s_softCurrency; } }
        public static ProfileCurrency HardCurrency { get { return s_hardCurrency; } }
        public static ProfileCurrency Tokens { get { return s_tokens; } }
        public static ProfileExperience Experience { get { return s_experience; } }
        public static ProfileGameSettings GameSettings { get { return s_gameSettings; } }
        public static ProfileGameStatistics GameStatistics { get { return s_gameStatistics; } }
        public static ProfileNUF NUF { get { return s_nuf; } }
        public static ProfileFenbeLio FenbeLio { get { return s_fenbeLio; } }

        /// <summary>
        /// Writes out every pending PlayerPrefs change, not only the profile's keys.
        /// </summary>
        public static void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
