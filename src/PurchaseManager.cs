/*
 * Buys an item outright when the chosen currency covers it and saves the new balance at once.
 * Otherwise it keeps the callback, marks a purchase flow as open and shows the store popup, and
 * CompleteTransaction ends that flow. It also converts hard currency to soft at the remote-config
 * rate.
 */
using System;
using MelriLor.Core;
using Profile;

/// <summary>
/// Spends the player's currencies on in-game items. When the player cannot afford an item the store opens, and
/// the purchase ends when the store completes the transaction.
/// </summary>
public class PurchaseManager : Singleton<PurchaseManager>
{
    private Action<PurchaseManager.Result> m_onComplete;

    public bool IsInPurchaseFlow { get; private set; }

    public static ProfileCurrency CostTypeToCurrency(CostType type)
    {
        return type == CostType.Premium ? PlayerProfile.HardCurrency : null;
    }

    /// <summary>
    /// A second call while the store is open replaces the pending callback, so only the latest
    /// caller hears the result.
    /// </summary>
    public void PurchaseItem(int cost, ProfileCurrency currency, Action<PurchaseManager.Result> onComplete)
    {
        if (currency.CanAfford(cost))
        {
            currency.Spend(cost, ProfileCurrency.ChangeType.Spent, true);
            onComplete(Result.Success);
            return;
        }

        IsInPurchaseFlow = true;
        m_onComplete = onComplete;
        PopupManager.Instance.OpenPopup<StorePopup>(false);
    }

    public void CompleteTransaction(PurchaseManager.Result result)
    {
        if (!IsInPurchaseFlow)
        {
            return;
        }
        IsInPurchaseFlow = false;
        // The flag is dropped and the callback cleared before invoking it, so a callback that
        // starts another purchase gets a fresh flow, and a repeated completion is ignored.
        Action<Result> onComplete = m_onComplete;
        m_onComplete = null;
        onComplete(result);
    }

    public bool CanAffordHardToSoftConversion(int hardQuantity)
    {
        return PlayerProfile.HardCurrency.CanAfford(hardQuantity);
    }

    public void ConvertHardToSoft(int hardQuantity)
    {
        PlayerProfile.HardCurrency.Spend(hardQuantity, ProfileCurrency.ChangeType.Spent, false);
        PlayerProfile.SoftCurrency.Increase(GetConvertedHardToSoftValue(hardQuantity), ProfileCurrency.ChangeType.Awarded);
    }

    public int GetConvertedHardToSoftValue(int hardQuantity)
    {
        // For example, a rate of 50 turns 3 hard into 150 soft.
        return hardQuantity * RemoteConfigManager.Instance.Settings.SoftValueComparedToHard;
    }

    public enum Result
    {
        Success,
        Cancelled,
    }
}
