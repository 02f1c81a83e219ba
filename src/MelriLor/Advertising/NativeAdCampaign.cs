/*
 * Groups native ads into one ScriptableObject campaign asset; HasContent and AdCount treat a null
 * list like an empty one, giving false and 0.
 */
namespace MelriLor.Advertising
{
    using UnityEngine;
    using System.Collections.Generic;

    public class NativeAdCampaign : ScriptableObject
    {
        public const string ResourceDataPath = "Assets/Create/NativeAdCampaign";

        [SerializeField]
        private List<NativeAd> m_ads = new List<NativeAd>();

        public List<NativeAd> Ads
        {
            get
            {
                return m_ads;
            }
        }

        public bool HasContent
        {
            get
            {
                return m_ads != null && m_ads.Count > 0;
            }
        }
        
        /// <summary>
        /// Use this rather than Ads.Count when the list may be null.
        /// </summary>
        public int AdCount
        {
            get
            {
                return HasContent ? m_ads.Count : 0;
            }
        }
    }
}
