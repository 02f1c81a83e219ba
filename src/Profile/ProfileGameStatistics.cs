/*
 * Keeps run statistics under PlayerPrefs keys with a Statistics prefix; the upsell popups read
 * GameCount and TotalPlayTime to record when they were seen.
 */
using UnityEngine;

namespace Profile
{
    public class ProfileGameStatistics
    {
        public int GameCount
        {
            get { return PlayerPrefs.GetInt("Statistics.GameCount", 0); }
            set { PlayerPrefs.SetInt("Statistics.GameCount", value); }
        }

        public float TotalPlayTime
        {
            get { return PlayerPrefs.GetFloat("Statistics.TotalPlayTime", 0f); }
            set { PlayerPrefs.SetFloat("Statistics.TotalPlayTime", value); }
        }

        public int GreatestDistance
        {
            get { return PlayerPrefs.GetInt("Statistics.GreatestDistance", 0); }
        }

        /// <summary>
        /// Stores the given distance as is, with no comparison against GreatestDistance, so a
        /// shorter distance passed here lowers the stored one.
        /// </summary>
        public void SetGreatestDistance(int distance)
        {
            PlayerPrefs.SetInt("Statistics.GreatestDistance", distance);
        }

        public void HighScoreSet(bool set)
        {
            PlayerPrefs.SetInt("Statistics.HighScoreSet", set ? 1 : 0);
        }

        public void SetWeatherConditionsSeen(int count)
        {
            PlayerPrefs.SetInt("Statistics.WeatherConditionsSeen", count);
        }
    }
}
