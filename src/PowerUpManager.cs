using MelriLor.Core;
using UnityEngine;

/// <summary>
/// The level of each power-up the player owns, kept in PlayerPrefs.
/// </summary>
public class PowerUpManager : Singleton<PowerUpManager>
{
    /// <summary>
    /// Owns the power-up at the given level (at least 1); a lower level never replaces a higher one.
    /// </summary>
    public void AwardPowerUp(string shortName, int amount, bool isLoading)
    {
        if (PowerUpDatabase.Instance.GetPowerUpByShortName(shortName) == null)
        {
            Log.Warning("Cannot award unknown power-up! name:" + shortName);
            return;
        }
        string key = "PowerUp." + shortName;
        PlayerPrefs.SetInt(key, System.Math.Max(PlayerPrefs.GetInt(key, 0), System.Math.Max(amount, 1)));
        if (!isLoading)
        {
            Log.Debug("PowerUpManager | awarded {0} at level {1}", shortName, PlayerPrefs.GetInt(key));
        }
    }
}
