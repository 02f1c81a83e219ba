/*
 * Claims leaderboard rewards from the reward service, turns JSON reward payloads into GameReward
 * lists, and applies them to the player profile. ClaimLeaderboardRewards allows only one claim at
 * a time. Its callback parses every item, stores rank, score and tier from the message, applies
 * the rewards, marks the message read, and opens the reward popup. ActivateRewards routes each
 * reward to the manager for its type, then saves locally and to the cloud unless told not to.
 * ParseRawRewardData returns null for malformed, failing or empty data.
 */
using System;
using System.Collections.Generic;
using MelriLor.Core;
using MelriLor.PCubed;
using MelriLor.PCubed.Services;
using Profile;

public class RewardHandler : Singleton<RewardHandler>
{

	/// <summary>
	/// Replaced on each successful claim and handed to the reward popup by
	/// ShowLTERewardReceivedPopup.
	/// </summary>
	private IList<GameReward> m_lastGameRewards;
	
	/// <summary>
	/// Partition, rank, score and tier come from the claimed message. Each is 0 when its key is
	/// missing.
	/// </summary>
	private int m_lastPartition;
	private int m_lastRank;
	private int m_lastScore;
	private int m_lastTier;
	
	/// <summary>
	/// Set to null at the start of a claim, then filled by ActivateRewards only if a perk pack is
	/// awarded. The popup therefore receives null when there is no pack.
	/// </summary>
	private IList<GameReward> m_lastPerkPackRewards;
	
	private GameMessage m_currentRewardMessage;
	
	/// <summary>
	/// Non-null while a claim is waiting for the service; it blocks a second claim until the
	/// callback clears it.
	/// </summary>
	private AsyncPCubedOperation<RewardService.RewardClaimedData> pcubedOperation = null;

	//-----------------------------------
	// METHODS
	//-----------------------------------

	private void Awake()
	{
		m_lastGameRewards = new List<GameReward>();
		m_lastPerkPackRewards = new List<GameReward>();
		
		pcubedOperation = null;
	}
	
	public void ClaimLeaderboardRewards( string rewardsGUID, GameMessage gameMessage )
	{
		if( pcubedOperation == null)
		{
			PopupManager.Instance.OpenPopup<LoadingPopup>(true);
			
			m_currentRewardMessage = gameMessage;
		
			// The message is kept so the callback can read its data and mark it read once the
			// rewards are applied.
			pcubedOperation = CoreObjectManager.ServiceManager.GetService<RewardService>().ClaimReward( rewardsGUID, OnLTERewardClaimed );
		}
		else
		{
			Log.Warning("Currently waiting on a PCubedOperation. Unable to claim reward.");
		}
	}
	
	private void OnLTERewardClaimed( RequestStatus status, Reward reward )
	{
		// Cleared before the error and parse checks, so a new claim is possible whatever the
		// outcome.
		pcubedOperation = null;
		
		if(status.PCubedError != PCubedErrorType.None)
		{
			PopupManager.Instance.ShowError(status.PCubedError);
			return;
		}
		
		// Extract rewards from the service response
		List<GameReward> rewardList = new List<GameReward>();
		
		foreach(Reward.Item rewardItem in reward.Items)
		{
			IList<GameReward> itemRewards = ParseRawRewardData(rewardItem.Data);
			
			// One item that fails to parse discards the whole claim, and nothing is awarded.
			if(itemRewards == null)
			{
				PopupManager.Instance.ShowError(PCubedErrorType.InvalidRewardData);
				return;
			}
			
			rewardList.AddRange( itemRewards );
		}
		
		m_lastGameRewards = rewardList;
		// Cleared so a pack from an earlier claim does not show in this claim's popup.
		m_lastPerkPackRewards = null;
		
		RecordDataFromMsg( m_currentRewardMessage.Data, GameMessageConstants.Partition, out m_lastPartition );
		RecordDataFromMsg( m_currentRewardMessage.Data, GameMessageConstants.RewardRank, out m_lastRank );
		RecordDataFromMsg( m_currentRewardMessage.Data, GameMessageConstants.RewardScore, out m_lastScore );
		RecordDataFromMsg( m_currentRewardMessage.Data, GameMessageConstants.RewardTier, out m_lastTier );
		
		PlayerProfile.Experience.AddLeaderboardResult( m_lastPartition, m_lastRank, m_lastTier );
		
		// Set before any currency is added so the HUD display has already been told to hold back
		// its update.
		UIController.Instance.HUD.GarageCurrencyDisplay.DelayUpdateUntilAnimationStarts = true;
		
		// Full amounts are applied and saved both locally and to the cloud, with duplicate-skin
		// checks on, under the source "tournament".
		ActivateRewards( rewardList, false, false, false, true, "tournament" );
		
		if( m_currentRewardMessage != null )
		{
			m_currentRewardMessage.FlagMessageAsRead();
			m_currentRewardMessage = null;
		}
		
		ShowLTERewardReceivedPopup();
	}
	
	/// <summary>
	/// The value starts at 0 and is also passed to the helper as its default. A missing or
	/// non-numeric key only logs a warning.
	/// </summary>
	private void RecordDataFromMsg( IDictionary<string, object> data, string key, out int value )
	{
		value = 0;
		if(!Helpers.TryGetNumericValue( data, key, value, out value ) )
			Log.Warning("Could not record data from Reward Message! key:"+key);
	}
	
	public void ShowLTERewardReceivedPopup()
	{
		UILeaderboardRewardPopup popup = PopupManager.Instance.GetPopup<UILeaderboardRewardPopup>();
		
		if(popup != null)
		{
			// Fills the popup with the last claim's data if it already exists; it is opened either
			// way.
			popup.UpdateInfo( m_lastRank, m_lastScore, m_lastTier, m_lastGameRewards, m_lastPerkPackRewards );
		}
		
		PopupManager.Instance.OpenPopup<UILeaderboardRewardPopup>(true);
	}
	
	/// <summary>
	/// A null list returns before any save. With unlockOnly, perks and power-ups are awarded with
	/// amount 0 and the local save is skipped. Ships and skins always pass 0. Cloud saving depends
	/// only on ignoreCloudSave.
	/// </summary>
	public void ActivateRewards( IList<GameReward> rewards, bool unlockOnly = false, bool ignoreCloudSave = false, bool isLoading = false, bool checkDuplicateSkins = false,string source = "")
	{
		if( rewards == null )
		{
			Log.Warning("Cannot activate a NULL list of rewards!");
			return;
		}
		
		foreach(GameReward reward in rewards)
		{
			if(reward.Type == RewardType.Tokens)
			{
				PlayerProfile.Tokens.Increase( reward.DataInt, ProfileCurrency.ChangeType.Awarded );
			}
			else if(reward.Type == RewardType.SoftCurrency)
			{	
				PlayerProfile.SoftCurrency.Increase( reward.DataInt, ProfileCurrency.ChangeType.Awarded );
			}
			else if(reward.Type == RewardType.HardCurrency)
			{
				PlayerProfile.HardCurrency.Increase( reward.DataInt, ProfileCurrency.ChangeType.Awarded );
			}
			else if(reward.Type == RewardType.Perk )
			{
				PerkManager.Instance.AwardPerk( reward.DataString, unlockOnly ? 0 : reward.DataInt );
			}
			else if(reward.Type == RewardType.PerkPack )
			{
				// Each pack replaces the stored pack list, so if a reward list holds several
				// packs, only the last one is kept for the popup.
				m_lastPerkPackRewards = DailyMissionRewardsManager.Instance.CreatePerkPack( reward.DataInt );
				
				foreach(GameReward perkPackReward in m_lastPerkPackRewards)
				{
					PerkManager.Instance.AwardPerk( perkPackReward.DataString, unlockOnly ? 0 : perkPackReward.DataInt );
				}
			}
			else if(reward.Type == RewardType.PerkPackLarge )
			{
				// Same as a normal pack, except CreatePerkPack is asked for the large variant.
				m_lastPerkPackRewards = DailyMissionRewardsManager.Instance.CreatePerkPack( reward.DataInt, true );
				
				foreach(GameReward perkPackReward in m_lastPerkPackRewards)
				{
					PerkManager.Instance.AwardPerk( perkPackReward.DataString, unlockOnly ? 0 : perkPackReward.DataInt );
				}
			}
			else if(reward.Type == RewardType.PerkSlot )
			{
				PerkManager.Instance.AwardPerkSlot(reward.DataInt);
			}
			else if(reward.Type == RewardType.PowerUp )
			{
				PowerUpManager.Instance.AwardPowerUp( reward.DataString, unlockOnly ? 0 : reward.DataInt, isLoading );
			}
			else if(reward.Type == RewardType.Ships )
			{
				ShipManager.Instance.AwardShips( reward.DataString, 0);
			}
			else if(reward.Type == RewardType.ShipSkins )
			{
				if(checkDuplicateSkins)
				{
					Skin skin = SkinRewardUtilities.GetSkinReward( reward.DataString );
					if(skin != null && skin.Unlocked)
					{
						// The duplicate popup is populated here and opens after the reward popup; until
						// it has been seen, the HUD leaves out its gems. The skin is still awarded below
						// either way.
						DuplicateSkinPopup popup = PopupManager.Instance.GetPopup<DuplicateSkinPopup>();
						popup.Populate(skin);
						UIController.Instance.HUD.GarageCurrencyDisplay.DeductDuplicateSkinValue = true;
					}
				}

				ShipManager.Instance.AwardSkins( reward.DataString,0,source,isLoading);
			}
			else if(reward.Type == RewardType.ShipModules )
			{
				// currently unsupported
			}
			else
			{
				Log.Warning("Unable to award unknown reward type! type: "+reward.Type);
			}
		}
		
		if(!unlockOnly)
		{
			PlayerProfile.Save();
		}
		
		if( !ignoreCloudSave )
		{
			CloudSaveManager.Instance.Save();
		}
	}
	
	/// <summary>
	/// Example: data holding soft currency 50 and hard currency 0 yields a single SoftCurrency
	/// reward of 50, because currency, tokens and perk slots must be above 0. Each key is checked
	/// on its own, so one payload can produce several rewards.
	/// </summary>
	public static IList<GameReward> ParseRawRewardData( string rewardString )
	{
		IDictionary<string, object> data = JSON.Deserialise( rewardString ) as IDictionary<string, object>;
		if( data == null )
		{
			// This means provided data was either null or not in the expected format
			return null;
		}
		
		IList<GameReward> rewardList = new List<GameReward>();
		try
		{
			
			// Examine data for rewards
			int softCurrency = 0;
			if(Helpers.TryGetNumericValue( data, GameMessageConstants.RewardsSoftCurrency, softCurrency, out softCurrency )&& softCurrency > 0)
			{
				rewardList.Add( new GameReward( RewardType.SoftCurrency, softCurrency ) );
			}
			
			int hardCurrency = 0;
			if(Helpers.TryGetNumericValue( data, GameMessageConstants.RewardsHardCurrency, hardCurrency, out hardCurrency )&& hardCurrency > 0)
			{
				rewardList.Add( new GameReward( RewardType.HardCurrency, hardCurrency ) );
			}
			
			int tokens = 0;
			if(Helpers.TryGetNumericValue( data, GameMessageConstants.RewardsTokens, tokens, out tokens ) && tokens > 0)
			{
				rewardList.Add( new GameReward( RewardType.Tokens, tokens ) );
			}
		
			{
				string perkType = string.Empty;
				// The perk key may hold either a perk name or a number. A name is used directly; a
				// number is converted through PerkTypes.Convert below. Both checks run, and each
				// can add a Perk reward.
				if(Helpers.TryGetTypedValue( data, GameMessageConstants.RewardsPerkType, perkType, out perkType ) && !string.IsNullOrEmpty(perkType))
				{
					// The new type
					int perkExperience = 0;
					if(!Helpers.TryGetNumericValue( data, GameMessageConstants.RewardsPerkAmount, perkExperience, out perkExperience ) )
						Log.Warning("Could not find perk amount! ref:Type_1");
					
					rewardList.Add( new GameReward( RewardType.Perk, perkType, perkExperience ) );
				}
			
				// This is so there is backwards compatibility with how the server was sending perk messages
				int perkInteger = 0;
				// This uses >= 0, so a numeric perk type of 0 still counts.
				if(Helpers.TryGetNumericValue( data, GameMessageConstants.RewardsPerkType, perkInteger, out perkInteger ) && perkInteger >= 0)
				{
					int perkExperience = 0;
					if(!Helpers.TryGetNumericValue( data, GameMessageConstants.RewardsPerkAmount, perkExperience, out perkExperience ) )
						Log.Warning("Could not find perk amount! ref:Type_2");
					
					rewardList.Add(new GameReward(RewardType.Perk, PerkTypes.Convert(perkInteger).ToString(), perkExperience));
				}
			}
			
			int perkPack = 0;
			// A perk pack value of 0 is accepted, unlike the currency amounts above.
			if(Helpers.TryGetNumericValue( data, GameMessageConstants.RewardsPerkPack, perkPack, out perkPack ) && perkPack >= 0)
			{
				rewardList.Add( new GameReward( RewardType.PerkPack, perkPack ) );
			}
			
			int perkSlot = 0;
			if(Helpers.TryGetNumericValue( data, GameMessageConstants.RewardsPerkSlotNumber, perkSlot, out perkSlot ) && perkSlot > 0)
			{
				rewardList.Add( new GameReward( RewardType.PerkSlot, perkSlot ) );
			}
			
			string powerUpType= string.Empty;
			int powerUpValue = 0;
			// Needs both a non-empty power-up type and a level above 0. If either is missing, no
			// power-up reward is added.
			if(Helpers.TryGetTypedValue( data, GameMessageConstants.RewardsPowerUpType, powerUpType, out powerUpType) && !string.IsNullOrEmpty(powerUpType) && Helpers.TryGetNumericValue(data,GameMessageConstants.RewardsPowerUpLevel,powerUpValue, out powerUpValue) && powerUpValue > 0)
			{
				rewardList.Add( new GameReward( RewardType.PowerUp, powerUpType,powerUpValue ) );
			}
			
			string ships= string.Empty;
			if(Helpers.TryGetTypedValue( data, GameMessageConstants.RewardsShips, ships, out ships) && !string.IsNullOrEmpty(ships))
			{
				rewardList.Add( new GameReward( RewardType.Ships, ships ) );
			}
			
			string skins= string.Empty;
			if(Helpers.TryGetTypedValue( data, GameMessageConstants.RewardsShipSkins, skins, out skins) && !string.IsNullOrEmpty(skins))
			{
				rewardList.Add( new GameReward( RewardType.ShipSkins, skins ) );
			}
			
			string shipModules= string.Empty;
			if(Helpers.TryGetTypedValue( data, GameMessageConstants.RewardsShipModules, shipModules, out shipModules) && !string.IsNullOrEmpty(shipModules))
			{
				rewardList.Add( new GameReward( RewardType.ShipModules, shipModules ) );
			}
			
			// An empty result is treated like invalid data, so callers such as OnLTERewardClaimed
			// reject it.
			if(rewardList.Count == 0)
			{
				return null;
			}
		}
		catch(Exception e)
		{
			// Any exception during parsing is logged and turned into a null result instead of
			// being thrown.
			Log.Error("Exception caught while parsing reward data! exception: "+e.Message);
			return null;
		}
		
		return rewardList;
	}
}
