using UnityEngine;

namespace Profile
{
    /// <summary>
    /// The player's level (from 1), the experience gained towards the next one, and the last leaderboard result of
    /// each partition.
    /// </summary>
    public class ProfileExperience
    {
        public int CurrentLevel
        {
            get { return PlayerPrefs.GetInt("Experience.Level", 1); }
            set { PlayerPrefs.SetInt("Experience.Level", value); }
        }

        public int Experience
        {
            get { return PlayerPrefs.GetInt("Experience.Points", 0); }
            set { PlayerPrefs.SetInt("Experience.Points", value); }
        }

        public void IncreaseLevel(int levels)
        {
            CurrentLevel += levels;
        }

        public void AddLeaderboardResult(int partition, int rank, int tier)
        {
            PlayerPrefs.SetInt("Leaderboard." + partition + ".Rank", rank);
            PlayerPrefs.SetInt("Leaderboard." + partition + ".Tier", tier);
        }
    }
}
