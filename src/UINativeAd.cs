using System;
using System.Collections.Generic;
using Data;
using MelriLor.Advertising;
using MelriLor.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a single NativeAd; the object is hidden whenever no image exists for the current device
/// size.
/// </summary>
public class UINativeAd : MonoBehaviour
{
	[SerializeField]
	private NativeAdSize m_tabletSize = NativeAdSize.None;

	[SerializeField]
	private NativeAdSize m_phoneSize = NativeAdSize.None;

	[SerializeField]
	private Text m_title = null;

	[SerializeField]
	private Text m_text = null;

	[SerializeField]
	private Text m_buttonTitle = null;

	[SerializeField]
	protected Image m_image = null;

	[SerializeField]
	protected Button m_button = null;
	
	private string m_deepLink = string.Empty;
	
	public virtual void Populate(NativeAd ad)
	{
		if (ad == null)
		{
			Log.Debug("Cannot populate UI with an invalid native ad!");
			return;
		}

		//Title
		SetText(m_title, ad.Title, ad);
		SetText(m_text, ad.Text, ad);
		SetText(m_buttonTitle, ad.ButtonTitle, ad);
		m_deepLink = ad.DeepLink;

		if (m_button != null)
		{
			// The button is shown only when the ad has a deep link, so clicking never opens an
			// empty link.
			m_button.interactable = !string.IsNullOrEmpty(m_deepLink);
			m_button.gameObject.SetActive(m_button.interactable);
		}

		// Tablets and phones take different image sizes; when there is no texture for that size,
		// the whole ad is hidden.
		NativeAdSize imageSize = Parameters.IsTablet ? m_tabletSize : m_phoneSize;
		Texture2D image = ad.GetTextureResource(imageSize);
		if (image != null && m_image != null)
		{
			//Change object state to active so we can see the ad
			gameObject.SetActive(true);

			//Set the backgound/image
			m_image.sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
			
			m_image.gameObject.SetActive(true);
		}
		else
		{
			//This will make sure the UI is completely switched off
			Reset();
			return;
		}		
	}

	public virtual void Reset()
	{
		//Make sure the UI is completely switched off
		gameObject.SetActive(false);

		//Clear data
		SetText(m_title, string.Empty);
		SetText(m_text, string.Empty);
		SetText(m_buttonTitle, string.Empty);
		m_deepLink = string.Empty;

		if (m_image != null)
		{
			m_image.gameObject.SetActive(false);
		}

		if (m_button != null)
		{
			m_button.gameObject.SetActive(false);
		}
	}

	private void SetText(Text textObj, string text, NativeAd ad = null)
	{
		if (textObj == null)
		{
			return;
		}

		if (string.IsNullOrEmpty(text))
		{
			textObj.text = string.Empty;
			return;
		}

		// Non-empty text needs an ad for its string updates; only the Reset calls pass no ad, and
		// they pass empty strings.
		textObj.text = GetLocalisedString(text, ad.LocalisedStringUpdates);
	}

	/// <summary>
	/// Lookup order: server update in the current language, the local string table, then the server
	/// update in english, then the key itself.
	/// </summary>
	private string GetLocalisedString(string key, List<LocalisedStringUpdate> stringUpdates)
	{
		//we dont just use string_X.LocalizedString from uilocalise set the text on start, because this wont be locked in (we want to recalcualte on fetch)
		//Some TVs language may change after game has launched
		string language = Database.Instance.GetData<StringTableData>().GetCurrentLanguage();

		string localisedString = GetLocalisedStringUpdate(key, stringUpdates, language);

		if (localisedString != null)
		{
			return localisedString;
		}

		localisedString = UILocalise.GetLocalizedString(key);

        //if the key is now already localised, or the game language currently if english then
        //dont bother looking up the english version
        if (localisedString != key || language == "english")
		{
			return localisedString;
		}

		//Item wasnt found in the localised text, try the stringUpdates using english tag.
		localisedString = GetLocalisedStringUpdate(key, stringUpdates, "english");
		return localisedString != null ? localisedString : key;
	}

	private string GetLocalisedStringUpdate(string key, List<LocalisedStringUpdate> stringUpdates, string language)
	{
		if (stringUpdates == null)
		{
			return null;
		}

		for (int i = 0; i < stringUpdates.Count; i++)
		{
			// Only the stored language is lowercased, so the language passed in has to be
			// lowercase already to match.
			if (stringUpdates[i].Language.ToLower() == language && stringUpdates[i].Key == key)
			{
				return stringUpdates[i].Value;
			}
		}

		return null;
	}

	public void _OnClick()
	{
		if (!string.IsNullOrEmpty(m_deepLink))
		{
			Singleton<DeepLinkManager>.Instance.OpenDeepLink(m_deepLink);
		}
	}
}
