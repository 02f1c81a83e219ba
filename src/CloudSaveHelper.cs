/*
 * Builds a summary of the local profile (level, soft and hard currency, and game count) that the
 * cloud save service uploads or compares against the stored cloud copy.
 */
using MelriLor.PCubed;
using Profile;

public static class CloudSaveHelper
{
    /// <summary>A summary of this device's save, read from the profile.</summary>
    public static ConflictedCloudSave GenerateClientConflictInfo()
    {
        ConflictedCloudSave save = new ConflictedCloudSave();
        save.Level = PlayerProfile.Experience.CurrentLevel;
        save.SoftCurrency = PlayerProfile.SoftCurrency.Current;
        save.HardCurrency = PlayerProfile.HardCurrency.Current;
        save.GameCount = PlayerProfile.GameStatistics.GameCount;
        return save;
    }
}
