/*
 * Serializable pairing of a native ad size with its texture, both set in the inspector and read
 * through read-only properties.
 */
using System;
using UnityEngine;

namespace MelriLor.Advertising
{
	[Serializable]
	public class NativeAdResource
	{
		[SerializeField]
		private NativeAdSize m_size = NativeAdSize.None;

		[SerializeField]
		private Texture2D m_image = null;

		public NativeAdSize Size { get { return m_size; } }
		public Texture2D Image { get { return m_image; } }
	}
}
