/*
 * Links the player profile to the cloud save service, which is fetched from the service manager.
 * Start asks the service to synchronise. When a conflict exists, the popup shows both stored
 * summaries. The player's choice is copied into the profile, saved locally and uploaded as the new
 * summary. Save stores the profile but uploads only while no conflict is pending. Each path then
 * raises its static event so listeners know it finished.
 */
using System;
using MelriLor.Core;
using MelriLor.FenbeLio.Services;
using MelriLor.PCubed;
using Profile;

/// <summary>
/// Keeps the profile in step with the cloud save service: synchronises at start, shows and resolves conflicts.
/// </summary>
public class CloudSaveManager : Singleton<CloudSaveManager>
{
    public static event Action FinishedSaveRequestEvent;
    public static event Action FinishedResolvingConflictEvent;

    public bool HasConflict
    {
        get { return Service != null && Service.HasConflict; }
    }

    private CloudSaveService Service
    {
        get { return CoreObjectManager.ServiceManager != null ? CoreObjectManager.ServiceManager.GetService<CloudSaveService>() : null; }
    }

    private void Start()
    {
        if (Service != null)
        {
            Service.Synchronise();
        }
    }

    public void ShowConflictPopup()
    {
        PopupManager.Instance.OpenPopup<UICloudConflictPopup>(false);
        UICloudConflictPopup popup = PopupManager.Instance.GetPopup<UICloudConflictPopup>();
        if (popup != null)
        {
            popup.UpdateInfo(Service.PCubedConflict, Service.CloudConflict);
        }
    }

    /// <summary>The chosen copy becomes the profile's, and is then stored on both sides.</summary>
    public void ResolveConflictWith(CloudSaveDataSource source)
    {
        // Any source other than PCubed or Cloud leaves the profile as it is, yet the save, upload,
        // popup close and event below still run.
        ConflictedCloudSave chosen = source == CloudSaveDataSource.PCubed ? Service.PCubedConflict
            : source == CloudSaveDataSource.Cloud ? Service.CloudConflict : null;
        if (chosen != null)
        {
            Apply(chosen);
        }

        PlayerProfile.Save();
        Service.Upload(CloudSaveHelper.GenerateClientConflictInfo());
        PopupManager.Instance.ClosePopup<UICloudConflictPopup>();
        Log.Debug("CloudSaveManager | conflict resolved with {0}", source);

        if (FinishedResolvingConflictEvent != null)
        {
            FinishedResolvingConflictEvent();
        }
    }

    public void Save()
    {
        PlayerProfile.Save();
        if (Service != null && !Service.HasConflict)
        {
            Service.Upload(CloudSaveHelper.GenerateClientConflictInfo());
        }

        if (FinishedSaveRequestEvent != null)
        {
            FinishedSaveRequestEvent();
        }
    }

    private static void Apply(ConflictedCloudSave save)
    {
        SetCurrency(PlayerProfile.SoftCurrency, save.SoftCurrency);
        SetCurrency(PlayerProfile.HardCurrency, save.HardCurrency);
        PlayerProfile.Experience.CurrentLevel = save.Level;
        PlayerProfile.GameStatistics.GameCount = save.GameCount;
    }

    /// <summary>
    /// Moves the currency to the target by the difference, using its normal award or spend calls.
    /// For example, with current 50, a target of 80 awards 30, a target of 20 spends 30, and an
    /// equal target does nothing.
    /// </summary>
    private static void SetCurrency(ProfileCurrency currency, int amount)
    {
        if (amount > currency.Current)
        {
            currency.Increase(amount - currency.Current, ProfileCurrency.ChangeType.Awarded);
        }
        else if (amount < currency.Current)
        {
            currency.Spend(currency.Current - amount, ProfileCurrency.ChangeType.Spent, false);
        }
    }
}
