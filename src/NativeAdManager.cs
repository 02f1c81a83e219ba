/*
 * Tracks native ad campaigns that arrive as game messages with downloadable payloads. Each message
 * becomes a bundle in one list. Payloads download one at a time, and later bundles wait as ready
 * until the completion callback starts them. A finished download is opened as an asset bundle and
 * its NativeAdCampaign assets are loaded. A successful load, like an expiry, raises an event and
 * increments AdCampaignId; callers compare that id to know when to fetch ads again through GetAds.
 */
using MelriLor.Advertising;
using MelriLor.Core;
using MelriLor.PCubed;
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativeAdManager : Singleton<NativeAdManager>
{
	/// <summary>
	/// Bundle lifecycle: readyToDownload, then downloading, then downloadFailed or
	/// downloadSucceeded, and the latter becomes loadSucceeded or loadFailed; expired can be set
	/// from any state. Only loadSucceeded bundles supply ads.
	/// </summary>
	private enum CampaignState
	{
		none,
		readyToDownload,
		downloading,
		downloadFailed,
		downloadSucceeded,
		loadSucceeded,
		loadFailed,
		expired
	}

	private class CampaignBundle
	{
		public CampaignState State;
		public GameMessage Message;
		public WWW Payload;

		public NativeAdCampaign[] Campaigns;
	}

	/// <summary>
	/// Change counter, incremented on each successful load and each expiry.
	/// </summary>
	private int m_adCampaignId = 0;
	/// <summary>
	/// Enforces one download at a time; it is set when a download starts and cleared first thing in
	/// the callback.
	/// </summary>
	private bool m_downloadInProgress = false;

	private List<CampaignBundle> m_campaignBundles = new List<CampaignBundle>();

	public static event System.Action CampaignReady;
	public static event System.Action CampaignExpired;

	public int AdCampaignId { get { return m_adCampaignId; } }

	public void ReceivedAdCampaignMessage(GameMessage msg)
	{
		if (!ValidAdMessage(msg))
		{
			return;
		}

		if (msg.HasPayload)
		{
			CampaignBundle bundle = new CampaignBundle();
			bundle.State = CampaignState.readyToDownload;
			bundle.Message = msg;

            //if there is no active download (or for some reason we know we can have more than one download happening at once)
            //then begin downloading the messages payload
            if (!m_downloadInProgress)
			{
				m_downloadInProgress = true;
				bundle.State = CampaignState.downloading;
                CoreObjectManager.Downloader.DownloadPayload(bundle.Message.PayloadDescription, bundle.Message, OnPayloadDownloaded);
			}
			else
			{
				Log.Debug("Cannot download this ad campaign right now! Currently waiting for another campaign to finish downloading!");
			}

            // The bundle is listed even when it waits in the queue, so its GUID now blocks
            // duplicates and CheckForPendingDownloads can start it later.
            m_campaignBundles.Add(bundle);
		}
		else
		{
			Log.Debug("Cannot load native ad campaign! Msg has no payload!");
		}
    }

    /// <summary>
    /// The counter is incremented and CampaignExpired is raised even if no bundle matches the GUID.
    /// A matched bundle stays in the list, so GetAds skips it and its GUID keeps blocking the same
    /// message.
    /// </summary>
    public void AdCampaignMessageExpired(GameMessage expiredMsg)
	{
		if (expiredMsg == null)
		{
			return;
		}

		m_adCampaignId++;

		for (int i = 0; i < m_campaignBundles.Count; i++)
		{
			CampaignBundle bundle = m_campaignBundles[i];
			if (bundle == null)
			{
				continue;
			}

			if (bundle.Message != null && bundle.Message.GUID == expiredMsg.GUID)
			{
				bundle.State = CampaignState.expired;
				break;
			}
		}

		if (CampaignExpired != null)
		{
			CampaignExpired();
		}
	}

	/// <summary>
	/// A message is accepted when it is not null and no listed bundle, in any state, has the same
	/// GUID.
	/// </summary>
	private bool ValidAdMessage(GameMessage msg)
	{
		bool valid = true;

		if (msg == null)
		{
			valid = false;
		}
		else
		{
			for (int i = 0; i < m_campaignBundles.Count; i++)
			{
				CampaignBundle bundle = m_campaignBundles[i];
				if (bundle == null)
				{
					continue;
				}

				if (bundle.Message != null && bundle.Message.GUID == msg.GUID)
				{
					valid = false;
					break;
				}
			}
		}

		return valid;
	}

	private int GetAdVersionFromMsg(GameMessage msg)
	{
		if (msg == null)
		{
			return 0;
		}

		int defaultMCDataValue = 0;
		int adCampaignVersion = 0;
		if (!Helpers.TryGetNumericValue<int>(msg.Data, GameMessageConstants.AdCampaignVersion, defaultMCDataValue, out adCampaignVersion))
		{
			Log.Debug("Cannot find ad campaign version in game message!");
		}

		return adCampaignVersion;
	}

	/// <summary>
	/// The bundle is found by the GUID of the message that was passed as user data when the
	/// download started.
	/// </summary>
	private void OnPayloadDownloaded(object userData, WWW payload)
	{
		m_downloadInProgress = false;
		GameMessage downloadedMsg = userData as GameMessage;
		CampaignBundle downloadedBundle = null;
		
		if (downloadedMsg == null)
		{
			Log.Warning("Something went wrong and we dont have the message this ad payload is from.");
			return;
		}

		for (int i = 0; i < m_campaignBundles.Count; i++)
		{
			CampaignBundle bundle = m_campaignBundles[i];
			if (bundle == null)
			{
				continue;
			}

			if (bundle.Message != null && bundle.Message.GUID == downloadedMsg.GUID)
			{
				downloadedBundle = bundle;
				break;
			}
		}
		if (downloadedBundle == null)
		{
			Log.Warning("Something went wrong and we cant find the capaign bundle this payload is for.");
			return;
		}

		// A null payload, an error text or an unfinished request marks the download failed;
		// otherwise the state is still downloading and is advanced below.
		if (payload == null)
		{
			downloadedBundle.State = CampaignState.downloadFailed;
		}
		else if (!string.IsNullOrEmpty(payload.error) || !payload.isDone)
		{
			Log.Debug("Failed to download Ad Campaign Payload! error: " + payload.error);
			downloadedBundle.State = CampaignState.downloadFailed;
		}

		if (downloadedBundle.State != CampaignState.downloadFailed)
		{
			downloadedBundle.State = CampaignState.downloadSucceeded;
			downloadedBundle.Payload = payload;
			ExtractAssetsFromPayload(downloadedBundle);
		}

		// Only a bundle whose assets loaded raises CampaignReady; a failed download or a failed
		// load just moves on to the queue.
		if (downloadedBundle.State == CampaignState.loadSucceeded)
		{
			m_adCampaignId++;

			if (CampaignReady != null)
			{
				CampaignReady();
			}
		}

        CheckForPendingDownloads();
    }

    private void ExtractAssetsFromPayload(CampaignBundle bundle)
	{
		if (bundle == null)
		{
			Log.Debug("Cannot extract assets from payload! bundle not valid!");
			return;
		}

		if (bundle.Payload == null)
		{
			Log.Debug("Cannot extract assets from payload! Payload not valid!");
			bundle.State = CampaignState.loadFailed;
		}
		else if (bundle.Payload.assetBundle == null)
		{
			Log.Debug("Cannot extract assets from payload! AssetBundle not available!");
			bundle.State = CampaignState.loadFailed;
		}
		else
		{
			bundle.Campaigns = bundle.Payload.assetBundle.LoadAllAssets<NativeAdCampaign>();

			if (bundle.Campaigns != null && bundle.Campaigns.Length > 0)
			{
				Log.Debug("Found NativeAdCampaign file in payload!");
				bundle.State = CampaignState.loadSucceeded;
			}
			else
			{
				Log.Debug("Could not find NativeAdCampaign file in payload!");
				bundle.State = CampaignState.loadFailed;
			}
		}
	}

    /// <summary>
    /// Starts the first readyToDownload bundle in list order, so queued campaigns download in
    /// arrival order, one at a time.
    /// </summary>
    private void CheckForPendingDownloads()
    {
		for (int i = 0; i < m_campaignBundles.Count; i++)
		{
			CampaignBundle bundle = m_campaignBundles[i];
			if (bundle == null)
			{
				continue;
			}

			if (bundle.State == CampaignState.readyToDownload)
			{
				m_downloadInProgress = true;
				bundle.State = CampaignState.downloading;
                CoreObjectManager.Downloader.DownloadPayload(bundle.Message.PayloadDescription, bundle.Message, OnPayloadDownloaded);
				break;
			}
		}
	}

	public List<NativeAd> GetAds(NativeAdLocation location)
	{
		// Returns null for the None location or when no bundles exist, but an empty list when
		// bundles exist and none of them match.
		if (location == NativeAdLocation.None || m_campaignBundles.Count == 0)
		{
			return null;
		}

		List<NativeAd> ads = new List<NativeAd>();

		for (int i = 0; i < m_campaignBundles.Count; i++)
		{
			CampaignBundle bundle = m_campaignBundles[i];
			if (bundle == null)
			{
				continue;
			}

			if (bundle.State != CampaignState.loadSucceeded)
			{
				continue;
			}

			for (int j = 0; j < bundle.Campaigns.Length; j++)
			{
				NativeAdCampaign camp = bundle.Campaigns[j];
				if (camp == null)
				{
					continue;
				}

				if (!camp.HasContent)
				{
					continue;
				}

				// Walks AdCount entries of Ads, skips nulls and keeps the ads placed at the
				// requested location; results follow bundle, campaign and ad order.
				for (int k = 0; k < camp.AdCount; k++)
				{
					if (camp.Ads[k] != null && camp.Ads[k].Location == location)
					{
						ads.Add(camp.Ads[k]);
					}
				}
			}
		}

		return ads;
	}
}
