/*
 * Drives a UINativeAd from NativeAdManager's campaigns. Populate fetches the ads for a location
 * again only when the manager's AdCampaignId differs from the last one seen, then shows the first
 * ad. Update rotates through the ads every TimeBetweenNativeAds seconds, a value from remote
 * config. While no server ads are populated, Update falls back each frame to a locally loaded ad,
 * or hides the UI if none loads.
 */
using System.Collections.Generic;
using MelriLor.Advertising;
using UnityEngine;

public class UINativeAdPopulator : MonoBehaviour
{
	[SerializeField]
	private bool m_disableOnTV = false;

	[SerializeField]
	private UINativeAd m_adUI = null;

	[SerializeField]
	private ResourcesObject m_localAd = null;

	private float m_timePassed = 0.0f;
	private bool m_populated = false;
	/// <summary>
	/// Starts at 0, like the manager's id, so Populate does nothing until a campaign has loaded or
	/// expired.
	/// </summary>
	private int m_currentCampaignId = 0;
	private int m_currentAdIndex = 0;
	private List<NativeAd> m_currentAds = null;
	private bool m_isShowingLocalAd = false;
	private NativeAd m_loadedLocalAd = null;

	public void Populate(NativeAdLocation location)
	{
		if (m_disableOnTV && TVDetector.IsTV)
		{
			return;
		}

		NativeAdManager manager = NativeAdManager.Instance;

		//If the current campaign is different from the one showing re-validate campaigns
		if (m_currentCampaignId != manager.AdCampaignId)
		{
			m_currentCampaignId = manager.AdCampaignId;
			m_timePassed = 0;
			m_currentAdIndex = 0;

			//Re-populate the UI
			m_currentAds = manager.GetAds(location);

			if (m_currentAds != null && m_currentAds.Count > 0)
			{
				m_populated = true;

				//Set the first ad to be populated
				m_currentAdIndex = -1;
				ChangeAd();

				SetAdActive(true);
			}
			else
			{
				m_populated = false;

				//Hide the UI if not on a server campaign
				SetAdActive(false);
			}
		}
		else
		{
			MelriLor.Core.Log.Debug("UINativeAdPopulator - Populate() we are already up to date!");
		}
	}

	public void Update()
	{
		if (m_disableOnTV && TVDetector.IsTV)
		{
			return;
		}

		if (m_populated && gameObject.activeInHierarchy)
		{
			m_timePassed += Time.deltaTime;

			if (m_timePassed >= MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.TimeBetweenNativeAds)
			{
				m_timePassed = 0;
				ChangeAd();
			}

			m_isShowingLocalAd = false;
		}
		else
		{
			// Runs every frame while not populated, loading the local ad and filling the UI with
			// it again each time.
			ShowOfflineAd();
		}
	}

	private void ChangeAd()
	{
		if (m_currentAds == null || m_adUI == null)
		{
			return;
		}

		//If we are showing a local ad, unload it
		if (m_loadedLocalAd != null)
		{
			m_loadedLocalAd = null;
			m_localAd.Unload();
		}

		//Off the current one
		m_adUI.Reset();

		//No ads to populate with
		if (m_currentAds.Count == 0)
		{
			return;
		}

		//Turn the UI on
		m_currentAdIndex++;
		// Wraps around: with 3 ads the index goes 0, 1, 2, then back to 0.
		m_currentAdIndex = m_currentAdIndex >= m_currentAds.Count ? 0 : m_currentAdIndex;
		NativeAd ad = m_currentAds[m_currentAdIndex];
		m_adUI.Populate(ad);
	}

	private void SetAdActive(bool active)
	{
		if (m_adUI != null)
		{
			m_adUI.gameObject.SetActive(active);
		}
	}

	private void ShowOfflineAd()
	{
		if (m_adUI == null)
		{
			return;
		}

		if (m_localAd != null)
		{
			m_loadedLocalAd = m_localAd.LoadAs<NativeAd>(true);
			if (m_loadedLocalAd != null)
			{
				SetAdActive(true);
				m_adUI.Reset();
				m_adUI.Populate(m_loadedLocalAd);
				m_isShowingLocalAd = true;
			}
		}

		// Hides and clears the UI unless a local ad is marked as showing.
		if (!m_isShowingLocalAd)
		{
			SetAdActive(false);
			m_adUI.Reset();
		}
	}
}
