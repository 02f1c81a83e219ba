using UnityEngine;
using MelriLor.Core;
using MelriLor.Store;
using MelriLor.Advertising;
using System.Collections;
using System.Collections.Generic;
using MelriLor.PCubed;
using Profile;

/// <summary>
/// This handles all logic for when store is opened.
/// </summary>
public class StorePopup : UIPopup 
{
	/// <summary>
	/// Set from outside; this class only declares it and never reads or writes it.
	/// </summary>
	public UIStoreProduct OneTimeOfferProduct;

	/// <summary>
	/// this calls back if the purchase is succesful...
	/// </summary>
	public event System.Action PurchaseSuccessful;
	public event System.Action PurchaseCancelled;

	//watch video...
	[SerializeField] private UnityEngine.UI.Button[] m_watchVideoButtons;
	[SerializeField] private CurrencyIcon[] m_videoCurrencyIcons;
	[SerializeField] private UnityEngine.UI.Button[] m_offerwallButtons;
	[SerializeField] private UIStoreProduct m_doubler;
	[SerializeField] private UIStoreProduct m_firstTimeOffer;
	[SerializeField] private UIStoreProduct m_bestDeal;

	//keep track of loading...
	[SerializeField] private GameObject m_loadingOverlay;

	[SerializeField] private GameObject m_noSaleParent;
	[SerializeField] private GameObject m_saleParent;
	[SerializeField] private GameObject m_priceSlashParent;
	[SerializeField] private GameObject m_bonusParent;

	//get Products from the Store Component...
	[SerializeField] private List<StoreProduct> m_products;

	/// <summary>
	/// Set after the first Initialise so OnEnable and OnTransitionInFinished only re-run it on
	/// later openings; Start covers the first.
	/// </summary>
	private bool m_hasStarted = false;
	/// <summary>
	/// Guards against adding the store handlers twice, which would double every purchase callback.
	/// </summary>
	private bool m_eventsHooked = false;
	private bool m_videoEventHooked = false;

	/// <summary>
	/// Kept so OnDestroy can stop a video still playing; cleared when the routine ends.
	/// </summary>
	private IEnumerator m_watchVideoCoroutine = null;
	//***Private Methods ***/

	private void Start()
	{
		// Runs before the first Initialise so purchase results are caught from the first opening;
		// a purchase started before Start would not reach this popup.
		HookupEvents();

		if (!m_hasStarted)
		{
			Initialise();
		}
	}

    /// <summary>
    /// Replaces the base Awake without calling it, so anything the base class does in Awake does
    /// not happen here.
    /// </summary>
    protected override void Awake()
    {
        Store.Instance.UpdateStore();
        InitialiseButtonSFX();
    }

    protected override void OnEnable()
	{
        base.OnEnable();
		// Skipped on the first enable because Start has not run yet; Start does the first
		// Initialise.
		if (m_hasStarted)
		{
			Initialise();
		}
        UIController.Instance.ShowGarageHud();
        Profile.ProfileCurrency.CurrencyChangedEvent += OnCurrencyChanged;
        Advertising.OfferwallClosed += OnOfferWallAdClosed;
    }

    /// <summary>
    /// we won't initialise on enable but on transition in finished so can draw the store before 
    /// doing magic...
    /// </summary>
    public override void OnTransitionInFinished() 
	{
        base.OnTransitionInFinished();
		// Runs again after the transition, so an opening can refresh both on enable and here.
		if (m_hasStarted)
		{
			Initialise();
		}
	}
	private void OnSaleEnded()
	{
		RefreshUI();
	}

	/// <summary>
	/// initialise the store UI...
	/// </summary>
	private void Initialise() {
		HookUpWatchVideoEvent();

		// Initialise runs again on each enable and transition-in, so the handler is removed before it
		// is added and OnDisable's single removal takes it off.
		AdvertisingManager.VideoAdvertReadyEvent -= RefreshUI;
		AdvertisingManager.VideoAdvertReadyEvent += RefreshUI;
		RefreshUI();

		//set to true.
		m_hasStarted = true;
	}


	/// <summary>
	/// hook up events for purchasing, this is separate from the OnEnable because of execution order issues...
	/// </summary>
	public void HookupEvents()
	{
		if (!m_eventsHooked)
		{

			// Removed again in OnDestroy.
			Store.StoreUpdatedEvent += OnStoreUpdated;
			Store.PurchaseSucceededEvent += OnPurchaseSucceeded;
			Store.PurchaseFailedEvent += OnPurchaseFailed;
			Store.PurchaseCancelledEvent += OnPurchaseCancelled;
			Store.PurchaseFinishedEvent += OnPurchaseFinished;
			Store.RestorePurchasesFinishedEvent += OnRestorePurchases;
			Store.RestorePurchasesFailedEvent += OnRestorePurchasesFailed;
			SaleManager.SaleEnded += OnSaleEnded;
			m_eventsHooked = true;
			// Cleared before the automatic restore so restored items do not open the thank-you
			// popup.
			ShowThankYou = false;
			//find out if the player has already purchased the games...
			Singleton<Store>.Instance.RestorePurchases();
		}
	}


	/// <summary>
	/// True only between a purchase started from this popup and its result, so only player-started
	/// purchases show thanks.
	/// </summary>
	public bool ShowThankYou;


	/// <summary>
	/// this hooks up the events for the watch video button (add if not already done so)...
	/// </summary>
	private void HookUpWatchVideoEvent()
	{
		if (!m_videoEventHooked)
		{
			m_videoEventHooked = true; 
		}
	}


	/// <summary>
	/// this unhooks the button event...we also can turn back on the button if need be...
	/// </summary>
	private void UnHookWatchVideoEvent()
	{
		if (m_videoEventHooked)
		{
			m_videoEventHooked = false;
		}
	}


	public void OnDisable()
	{
		UnHookWatchVideoEvent();
		AdvertisingManager.VideoAdvertReadyEvent -= RefreshUI;
        Profile.ProfileCurrency.CurrencyChangedEvent -= OnCurrencyChanged;
        Advertising.OfferwallClosed -= OnOfferWallAdClosed;
    }

    void OnDestroy()
	{
		Store.StoreUpdatedEvent -= OnStoreUpdated;
		Store.PurchaseSucceededEvent -= OnPurchaseSucceeded;
		Store.PurchaseFailedEvent -= OnPurchaseFailed;
		Store.PurchaseCancelledEvent -= OnPurchaseCancelled;
		Store.PurchaseFinishedEvent -= OnPurchaseFinished;
		Store.RestorePurchasesFinishedEvent -= OnRestorePurchases;
		Store.RestorePurchasesFailedEvent -= OnRestorePurchasesFailed;
		SaleManager.SaleEnded -= OnSaleEnded;

		//kill the coroutine if the store is destroyed...
		if (m_watchVideoCoroutine != null)
		{
			StopCoroutine(m_watchVideoCoroutine);
		}
	}

	/// <summary>
	/// refresh the local UI
	/// </summary>
	private void RefreshUI()
	{
		AdvertisingManager advertsManager = Singleton<AdvertisingManager>.Instance;

		// Later steps depend on this one check, so the button state and the caching decision
		// agree.
		bool isVideoAvailable = advertsManager.IsVideoAvailable(AdvertisingManager.StorePlacement);
		UpdateVideoAdButton(isVideoAvailable);
		ToggleSalesFluff();

		// Only asks for a new video when none is ready and adverts should be shown, so it is not
		// cached twice.
		if (!isVideoAvailable && advertsManager.ShouldShowVideoAdvert())
		{
			advertsManager.CacheVideo(AdvertisingManager.StorePlacement);
		}

        bool isOfferwallAvailable = Advertising.IsOfferwallAvailable();

		foreach (UnityEngine.UI.Button offerwallButton in m_offerwallButtons)
        {
            if (offerwallButton != null)
            {
                // IMPORTANT! Read this if you mess with this line:
                // We need to use "interactable" rather than activeSelf to enable/disable the buttons as we need the
                // OnTransitionOutFinished callback to run for all screens after pressing the back button. 
                // Setting activeSelf = false would disable this callback for the Store screen itself.
                offerwallButton.interactable = isOfferwallAvailable;
            }
        }

		// Assumes every entry is set; unlike the button loops, a null entry throws here.
		foreach (CurrencyIcon currencyIcon in m_videoCurrencyIcons)
		{
			currencyIcon.SetState(CostType.Premium, RemoteConfigManager.Instance.Settings.VideoAdRewardValue);
		}

		ShowContextualOffer();
		// Includes inactive children only if Unity's default changes; by default, hidden products
		// such as the offer not shown are not refreshed.
		var storeProducts = GetComponentsInChildren<UIStoreProduct>();
		foreach (var storeProduct in storeProducts)
		{
			storeProduct.Refresh();
		}
	}

	/// <summary>
	/// Toggle whether to show the store fluff or the sale fluff
	/// </summary>
	void ToggleSalesFluff()
	{
		SaleManager saleManager = Singleton<SaleManager>.Instance;
		if (!saleManager.IsOnSale)
		{
			//never show the no-sale fluff on TV
			if (!TVDetector.IsTV)
			{
				m_noSaleParent.ToggleObject(true);	
			}
			m_saleParent.ToggleObject(false);
		}
		else
		{
			m_noSaleParent.ToggleObject(false);
			m_saleParent.ToggleObject(true);
			// Any other sale type leaves both sale panels as they were last time.
			if (saleManager.ActiveSaleType == SaleManager.SaleType.BonusSale)
			{
				m_bonusParent.ToggleObject(true);
				m_priceSlashParent.ToggleObject(false);
			}
			else if (saleManager.ActiveSaleType == SaleManager.SaleType.PriceSlashSale)
			{
				m_bonusParent.ToggleObject(false);
				m_priceSlashParent.ToggleObject(true);
			}

		}
	}


	private void ShowContextualOffer() 
	{
		// A sale replaces the first-time offer with the best deal even for players who have not
		// bought it.
		if (Profile.PlayerProfile.GameSettings.HasPurchasedFirstTimeOffer || Singleton<SaleManager>.Instance.IsOnSale) {
			m_firstTimeOffer.gameObject.SetActive(false);
			m_bestDeal.gameObject.SetActive(true);
		} else {
			m_firstTimeOffer.gameObject.SetActive(true);
			m_bestDeal.gameObject.SetActive(false);
		}

		if (Profile.PlayerProfile.GameSettings.HasPurchasedDoubler) {
			m_doubler.SetInteractive(false);
			// Dims through the nearest CanvasGroup in the parents, which may cover more than the
			// doubler itself.
			CanvasGroup cg = m_doubler.GetComponentInParent<CanvasGroup>();
			if (cg != null) { cg.alpha = 0.5f; }
		} else {
			m_doubler.SetInteractive(true);
			CanvasGroup cg = m_doubler.GetComponentInParent<CanvasGroup>();
			if (cg != null) { cg.alpha = 1f; }
		}
	}


	/// <summary>
	/// reflect the ad availability in the button the player will click
	/// </summary>
	/// <param name="videoAvailable">If set to <c>true</c> video available</param>
	public void UpdateVideoAdButton(bool videoAvailable)
	{
		foreach (UnityEngine.UI.Button watchVideoButton in m_watchVideoButtons)
		{
			if (watchVideoButton != null)
			{
				watchVideoButton.interactable = videoAvailable;
			}
		}
	}

	/// <summary>
	/// Purchases the product and shows a loading overlay.
	/// </summary>
	/// <param name="product">Product.</param>
	public void PurchaseProduct (FRStoreProduct product)
	{
		// Checked here so the overlay and input shield never appear when the store cannot be
		// reached.
		if (NetworkState.CurrentState == NetworkState.Status.Online)
		{
			InputShield.Instance.Enable();
			m_loadingOverlay.SetActive(true);
			// Set before the call in case the result comes back at once.
			ShowThankYou = true;
			Singleton<Store>.Instance.PurchaseProduct(product);
		}
		else
		{
			// Offline means we can't talk to Apple


			Singleton<OnlineState>.Instance.ShowOfflineErrorMessage();


		}
	}



	/// <summary>
	/// finds the first product with the right Skin ID in the Properties dictionary...and the right kit category for identification.
	/// </summary>
	/// <returns>The skin product as an FRStoreProduct.</returns>
	/// <param name="skinData">Skin data.</param>
	public FRStoreProduct GetSkinProduct(SkinData skinData)
	{
		List<StoreProduct> storeProducts = Singleton<StoreManager>.Instance.Catalogue.Products;

		for (int i = 0; i < storeProducts.Count; i++)
		{
			StoreProduct storeProduct = storeProducts[i];
			// Only products in the "kit" category that carry a "SkinID" property count; the first
			// match wins.
			if (storeProduct.Category == "kit" && storeProduct.Properties != null && storeProduct.Properties.ContainsKey("SkinID"))
			{
				string skinKey = storeProduct.Properties["SkinID"];

				// Matches on the enum name of the skin type, so the catalogue string must match
				// that name exactly, case included.
				string skinID = skinData.Type.ToString();
				if (skinKey == skinID)
				{
					return new FRStoreProduct(storeProduct);
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Purchases the store product that matches the given skin.
	/// </summary>
	/// <param name="skinData">Skin data.</param>
	public void PurchaseSkinProduct(SkinData skinData)
	{

		if (NetworkState.CurrentState == NetworkState.Status.Online)
		{
			// Only the serialized list is checked, not the catalogue that GetSkinProduct searches.
			if (m_products == null)
			{
				Singleton<PopupManager>.Instance.ShowError(Error.StorePurchaseInvalid);
				return;
			}
			//no products....
			if (m_products.Count == 0)
			{
				Singleton<PopupManager>.Instance.ShowError(Error.StorePurchaseInvalid);
				return;
			}

			FRStoreProduct storeProduct = GetSkinProduct(skinData);
			if (storeProduct != null)
			{
				InputShield.Instance.Enable();
				m_loadingOverlay.SetActive(true);
				ShowThankYou = true;
				Singleton<StoreManager>.Instance.PurchaseProduct(storeProduct.Product);
			}
			else
			{
				Singleton<PopupManager>.Instance.ShowError(Error.StorePurchaseInvalid);
			}
		}
		else
		{
			// Offline means we can't talk to Apple


			Singleton<OnlineState>.Instance.ShowOfflineErrorMessage();


		}
	}				



	private IEnumerator WatchVideoCoroutine()
	{
		// Waits for the whole advert, reward included, before refreshing.
		yield return StartCoroutine(Singleton<AdvertisingManager>.Instance.WatchVideoRoutine(AdvertisingManager.StorePlacement));
		
		//just gone off-screen so refresh to check if the watch video button should be disabled now..
		RefreshUI();

		//want to kill the coroutine when done...
		m_watchVideoCoroutine = null;
	}


   public void _OnButtonClick_WatchVideo()
    {
        if (Singleton<AdvertisingManager>.Instance.IsVideoAvailable(AdvertisingManager.StorePlacement))
        {
            // A second tap starts a second routine and overwrites this reference, so only the
            // newest one can be stopped.
            m_watchVideoCoroutine = WatchVideoCoroutine();
            StartCoroutine(m_watchVideoCoroutine);
        }
    }

    public void _OnButtonClick_ShowOfferwall()
    {
        Advertising.ShowOfferwall("store");
    }
		

    public void _OnButtonClick_Back()
    {
        // Any pending transaction is reported as cancelled before closing.
        PurchaseManager.Instance.CompleteTransaction(PurchaseManager.Result.Cancelled);
        // When the store was opened over an interstitial, closing goes back to the garage instead
        // of back to that screen.
        if (PopupManager.Instance.CurrentUIScreen != null && (PopupManager.Instance.CurrentUIScreen is InterstitialAdScreen))
            Singleton<PopupManager>.Instance.ClosePopup<StorePopup>(UIController.Instance.GarageScreen);
        else
            Singleton<PopupManager>.Instance.ClosePopup<StorePopup>(null);
    }


	/// <summary>
	/// Ons the button click restore.
	/// </summary>
	public void _OnButtonClick_Restore()
	{
		Singleton<Store>.Instance.RestorePurchases();
	}

	/// <summary>
	/// When the store is updated.
	/// </summary>
	private void OnStoreUpdated()
	{
		RefreshUI();
	}

	/// <summary>
	/// Ons the purchase succeeded.
	/// </summary>
	/// <param name="transaction">Transaction.</param>
	private void OnPurchaseSucceeded(Transaction transaction)
	{
		if (ShowThankYou)
		{
            Singleton<PopupManager>.Instance.OpenPopup<UIThankYouPopUp>(false);
        }


        // Compared with the serialized product ids, so a restore with a matching id also expires
        // the offer.
        if (transaction.Product.Identifier == m_firstTimeOffer.ProductID)
        {
            // Mark player as having purchased first time offer (NB there are other ways to set this)
            ExpireFirstTimeOffer();
        }

        if (transaction.Product.Identifier == m_doubler.ProductID)
        {
            ExpireDoubleProduct();
        }
        RefreshUI();
		InputShield.Instance.Disable();
		m_loadingOverlay.SetActive(false);

		// A successful purchase may raise PurchaseSuccessful here and again in OnPurchaseFinished.
		if (PurchaseSuccessful != null)
		{
			PurchaseSuccessful();
		}
        ShowThankYou = false;
    }

	/// <summary>
	/// Raises the purchase failed event.
	/// </summary>
	/// <param name="error">Error.</param>
	private void OnPurchaseFailed(string error)
	{
		InputShield.Instance.Disable();
		m_loadingOverlay.SetActive(false);

		bool showError = false;
		string errorCode = string.Empty;
		string errorMessage = string.Empty;

		// Only these exact store error strings show a popup; any other failure only hides the
		// overlay.
		if (error == "Store is currently unavailable." || error == "Cannot connect to iTunes Store")
		{
			showError = true;
			ErrorTypes.FRError frError = ErrorTypes.FRErrors[PCubedErrorType.StoreOffline];
			errorCode = frError.ErrorCode;
			errorMessage = frError.MessageToUser;
		}
		else if (error == "Purchase failed to verify")
		{
			showError = true;
			ErrorTypes.FRError frError = ErrorTypes.FRErrors[PCubedErrorType.PurchaseFailure];
			errorCode = frError.ErrorCode;
			errorMessage = frError.MessageToUser;

		}
		
		//show an error screen
		if (showError)
		{
			ErrorPopup errorPopup = Singleton<PopupManager>.Instance.GetPopup<ErrorPopup>();
			errorPopup.SetErrorInfo(errorCode, errorMessage, null);
            Singleton<PopupManager>.Instance.OpenPopup<ErrorPopup>(false);
        }
        ShowThankYou = false;
	}

	/// <summary>
	/// Raises the purchase cancelled event.
	/// </summary>
	/// <param name="error">Error.</param>
	private void OnPurchaseCancelled(string error)
	{
		InputShield.Instance.Disable();
		m_loadingOverlay.SetActive(false);
		RefreshUI();

		// A failed restore is reported to listeners as a cancel, not as a failure.
		if (PurchaseCancelled != null)
		{
			PurchaseCancelled();
		}
        ShowThankYou = false;
    }

    /// <summary>
    /// Raises the purchase finished event.
    /// </summary>
    /// <param name="transaction">Transaction.</param>
    private void OnPurchaseFinished(Transaction transaction)
    {
        InputShield.Instance.Disable();
        m_loadingOverlay.SetActive(false);
        RefreshUI();

        if (PurchaseSuccessful != null)
        {
            PurchaseSuccessful();
        }
        ShowThankYou = false;
    }

    /// <summary>
    /// Raises the restore purchases event.
    /// </summary>
    private void OnRestorePurchases()
	{
		InputShield.Instance.Disable();
		m_loadingOverlay.SetActive(false);
		RefreshUI();

		if (PurchaseSuccessful != null)
		{
			PurchaseSuccessful();
		}
        ShowThankYou = false;
    }

	/// <summary>
	/// Raises the restore purchases failed event.
	/// </summary>
	/// <param name="error">Error.</param>
	private void OnRestorePurchasesFailed(string error)
	{
		InputShield.Instance.Disable();
		m_loadingOverlay.SetActive(false);
		RefreshUI();

		if (PurchaseCancelled != null)
		{
			PurchaseCancelled();
		}
        ShowThankYou = false;
    }


	private void ExpireFirstTimeOffer()
	{
		// This can (and will) be set by any number of purchases and transactions across platforms
		// Its much better to reflect the game state using local variables
		PlayerProfile.GameSettings.HasPurchasedFirstTimeOffer = true;
		PlayerProfile.GameSettings.Save();
		//the main reason for this message process...
		StoreMessaging.Instance.ProcessStoreMessages();
	}


	private void ExpireDoubleProduct()
	{
		PlayerProfile.GameSettings.HasPurchasedDoubler = true;
		PlayerProfile.GameSettings.Save();
		StoreMessaging.Instance.ProcessStoreMessages();
	}

	private void OnCurrencyChanged(int newCurrency)
	{
		RefreshUI();
	}
    
    /// <summary>
    /// Check if we've managed to obtain any reward or new offerwall availability.
    /// </summary>
    void OnOfferWallAdClosed()
    {
        RefreshUI();
    }

}
