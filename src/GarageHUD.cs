/*
 * Runs the garage heads-up display. It hands its experience bar, currency display and store button
 * to other code, and shows either the sale banner or the bonus banner. OnEnable resets the bar and
 * sets the banners at once. After that, Update re-checks the banners every frame by reading the
 * popup manager, the screen transitioner and the sale manager, so no event wiring is needed.
 */
using MelriLor.Core;
using Profile;
using UnityEngine;
using UnityEngine.UI;

public class GarageHUD : MonoBehaviour {
	[SerializeField]
	private ExperienceBar m_experienceBar;
	[SerializeField]
	private GarageCurrencyDisplay m_currencyDisplay;
	[SerializeField]
	private Button m_shopButton;
	[SerializeField]
	private GameObject m_saleBanner;
	[SerializeField]
	private GameObject m_bonusBanner;

	public ExperienceBar ExperienceBar {
		get { return m_experienceBar; }
	}

	public GarageCurrencyDisplay GarageCurrencyDisplay {
		get { return m_currencyDisplay; }
	}

	public Button StoreButton {
		get { return m_shopButton; }
	}

	void OnEnable() {
		m_experienceBar.Reset();
		UpdateBannerState();
	}

	/// <summary>
	/// The banners are polled every frame rather than driven by events, so they follow popups,
	/// screens and sales as they change.
	/// </summary>
	void Update() {
		UpdateBannerState();
	}

	/// <summary>
	/// Both banners are hidden while the store or level-up popup is on top or the results screen is
	/// current; otherwise they follow whether a sale is running.
	/// </summary>
	private void UpdateBannerState() {
		bool isTransitioning = PopupManager.Instance.TopPopUp != null && 
			(PopupManager.Instance.TopPopUp is StorePopup || PopupManager.Instance.TopPopUp is LevelUpPopUp);
		bool isResults = UIController.Instance.Transitioner.CurrentScreen != null &&
			UIController.Instance.Transitioner.CurrentScreen is ResultsScreen;
		
		if (isTransitioning || isResults) {
			EnableSaleBanner(false);
		} else {
			EnableSaleBanner(SaleManager.Instance.IsOnSale);
		}
	}

	/// <summary>
	/// With false, both banners are hidden. With true, a price-slash sale shows only the sale
	/// banner and a bonus sale only the bonus banner. Any other sale type leaves both banners as
	/// they were.
	/// </summary>
	public void EnableSaleBanner(bool enable) {
		if (!enable) {
			m_saleBanner.SetActive(false);
			m_bonusBanner.SetActive(false);
		} else {
			if (SaleManager.Instance.ActiveSaleType == SaleManager.SaleType.PriceSlashSale) {
				m_saleBanner.SetActive(true);
				m_bonusBanner.SetActive(false);
			} else if (SaleManager.Instance.ActiveSaleType == SaleManager.SaleType.BonusSale) {
				m_saleBanner.SetActive(false);
				m_bonusBanner.SetActive(true);
			}
		}
	}

	public void EnableStoreButton(bool enable) {
		m_shopButton.interactable = enable;
		// Disabling also hides the button's active_bkg child if there is one; enabling again does
		// not turn that child back on.
		if(!enable) {
			Transform activeBKG = m_shopButton.transform.FindChild ("active_bkg");
			if(activeBKG != null){
				activeBKG.gameObject.SetActive(false);
			}
		}
	}

	public void _OnButtonClick_Store() {
		// Clicks are ignored while the input shield is active in the hierarchy. The previous UI
		// selection is cleared before the store popup opens.
		if (!InputShield.Instance.IsEnabled) {
			UIController.Instance.SetPreviousSelection(null);
			PopupManager.Instance.OpenPopup<StorePopup>(false);
		}
	}

	private static void UpdateDebugKey() {
		if (Input.GetKeyUp(KeyCode.KeypadPlus)) {
			PlayerProfile.SoftCurrency.Increase(1000, ProfileCurrency.ChangeType.Awarded, true);
			PlayerProfile.HardCurrency.Increase(10, ProfileCurrency.ChangeType.Awarded, true);
			PlayerProfile.Tokens.Increase(1, ProfileCurrency.ChangeType.Awarded, true);
			Ship.Instance.Effects.PlayCoinEffect();
		}
		if (Input.GetKeyUp(KeyCode.KeypadMinus)) {
			if (PlayerProfile.SoftCurrency.CanAfford(1000)) {
				PlayerProfile.SoftCurrency.Spend(1000, ProfileCurrency.ChangeType.Spent, true);
			} else PlayerProfile.SoftCurrency.Spend(PlayerProfile.SoftCurrency.Current, ProfileCurrency.ChangeType.Spent, true);

			if (PlayerProfile.HardCurrency.CanAfford(10)) {
				PlayerProfile.HardCurrency.Spend(10, ProfileCurrency.ChangeType.Spent, true);
			} else PlayerProfile.HardCurrency.Spend(PlayerProfile.HardCurrency.Current, ProfileCurrency.ChangeType.Spent, true);

			if (PlayerProfile.Tokens.CanAfford(1)) {
				PlayerProfile.Tokens.Spend(1, ProfileCurrency.ChangeType.Spent, true);
			} else PlayerProfile.Tokens.Spend(PlayerProfile.Tokens.Current, ProfileCurrency.ChangeType.Spent, true);
		}
	}
}
