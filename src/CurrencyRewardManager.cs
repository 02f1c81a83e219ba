/*
 * Turns rewarded-video and offerwall credit events into hard currency on the player profile,
 * subscribing in Start and unsubscribing in OnDestroy. Both handlers add the amount as an Awarded
 * change and, only while the game is in the Hangar state, also show it as a single reward in the
 * garage currency display.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurrencyRewardManager : MelriLor.Core.Singleton<CurrencyRewardManager> 
{
    void Start()
    {
        AdvertisingManager.StoreVideoRewardEvent += OnStoreVideoRewardEvent;
        MelriLor.Advertising.Advertising.OfferwallAdCredited += OnOfferWallAdCredited;
    }

    void OnDestroy()
    {
        // These events are static and keep their subscribers, so removing the handlers here stops
        // them from being called after this object is destroyed.
        AdvertisingManager.StoreVideoRewardEvent -= OnStoreVideoRewardEvent;
        MelriLor.Advertising.Advertising.OfferwallAdCredited -= OnOfferWallAdCredited;
    }

    private void OnStoreVideoRewardEvent( string rewardId, int rewardAmount ) 
    {
        // The amount passed in by the event is replaced by the remote config value, so the event's
        // own amount is ignored.
        rewardAmount = MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.VideoAdRewardValue;

        MelriLor.Core.Log.Debug("CurrencyRewardManager | OnStoreVideoRewardEvent. RewardId: {0}, rewardAmount: {1}, Game State: {2}", rewardId, rewardAmount, Game.Instance.State.ToString());
        
        Profile.PlayerProfile.HardCurrency.Increase(rewardAmount, Profile.ProfileCurrency.ChangeType.Awarded, true);

        if( Game.Instance.State == Game.GameState.Hangar ) 
        {
            GameReward newReward = new GameReward( RewardType.HardCurrency, rewardAmount );
            UIController.Instance.HUD.GarageCurrencyDisplay.ActivateRewards( new List<GameReward>(){ newReward } ); 
        }
    }

    private void OnOfferWallAdCredited( int credits, int totalCredits )
    {
        MelriLor.Core.Log.Debug("CurrencyRewardManager | OnOfferWallAdCredited. credits: {0}, totalCredits: {1}, Game State: {2}", credits, totalCredits, Game.Instance.State.ToString());
 
        // Only the newly credited amount is added; totalCredits is just logged.
        Profile.PlayerProfile.HardCurrency.Increase(credits, Profile.ProfileCurrency.ChangeType.Awarded, true);

        if( Game.Instance.State == Game.GameState.Hangar ) 
        {
            GameReward newReward = new GameReward( RewardType.HardCurrency, credits );
            UIController.Instance.HUD.GarageCurrencyDisplay.ActivateRewards( new List<GameReward>(){ newReward } );
        }
    }
}
