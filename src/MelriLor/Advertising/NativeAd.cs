/*
 * Holds one native advert as a ScriptableObject asset: its location, text, button title, deep
 * link, localised string updates and images per size. All of these are set through serialized
 * fields and exposed read-only. GetTextureResource picks an image by size from the resource list.
 * The list properties return the serialized lists themselves, so changes made through them alter
 * this asset instance.
 */
namespace MelriLor.Advertising
{
    using UnityEngine;
    using System.Collections.Generic;

    public class NativeAd : ScriptableObject
    {
        [SerializeField]
        private NativeAdLocation m_location;

        /// <summary>
        /// Starts as an empty list, and HasResources and ResourceCount still guard against null.
        /// </summary>
        [SerializeField]
        private List<NativeAdResource> m_resources = new List<NativeAdResource>();

        [SerializeField]
        private string m_title;

        [SerializeField]
        private string m_text;

        [SerializeField]
        private string m_buttonTitle;

        [SerializeField]
        private string m_deepLink;

        [SerializeField]
        private List<LocalisedStringUpdate> m_localisedStringUpdates = new List<LocalisedStringUpdate>();

        public string Title
        {
            get
            {
                return m_title;
            }
        }

        public string Text
        {
            get
            {
                return m_text;
            }
        }

        public string ButtonTitle
        {
            get
            {
                return m_buttonTitle;
            }
        }

        public string DeepLink
        {
            get
            {
                return m_deepLink;
            }
        }

        public bool HasResources
        {
            get
            {
                return m_resources != null && m_resources.Count > 0;
            }
        }

        public int ResourceCount
        {
            get
            {
                return HasResources ? m_resources.Count : 0;
            }
        }

        public List<NativeAdResource> Resources
        {
            get
            {
                return m_resources;
            }
        }

        public NativeAdLocation Location
        {
            get
            {
                return m_location;
            }
        }

        public List<LocalisedStringUpdate> LocalisedStringUpdates
        {
            get
            {
                return m_localisedStringUpdates;
            }
        }

        /// <summary>
        /// Linear scan that returns the first resource whose Size matches, so with duplicate sizes
        /// list order decides. Returns null when the list is null, empty or has no such size.
        /// </summary>
        public Texture2D GetTextureResource(NativeAdSize size)
        {
            if (!HasResources)
            {
                return null;
            }

            for (int i = 0; i < ResourceCount; ++i)
            {
                if (m_resources[i].Size == size)
                {
                    return m_resources[i].Image;
                }
            }

            return null;
        }
    }
}
