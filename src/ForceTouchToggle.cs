/*
 * Shows and flips the profile's force-touch setting. One of two button objects is shown depending
 * on the stored flag, and the on and off labels read "<setting>: <state>" from localisation keys.
 * Toggle inverts the flag, refreshes which object shows, and hides the run screen's force-touch
 * bar when the setting becomes disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForceTouchToggle : MonoBehaviour
{
    public GameObject ButtonOnToggle;
    public GameObject ButtonOffToggle;
    public Text[] OnText;
    public Text[] OffText;
    [Header("Localisation")]
    public string ForceTouchKey;
    public string OnKey;
    public string OffKey;

    void Awake()
    {
        Localise();
    }

    /// <summary>
    /// Repeated on every enable so the labels and the visible button match the current strings and
    /// setting whenever the object is shown.
    /// </summary>
    void OnEnable()
    {
        Localise();
        UpdateButtonDisplay();
    }

    public void Localise()
    {
        foreach (var text in OnText)
        {
            text.text = string.Format("{0}: {1}", UILocalise.GetLocalizedString(ForceTouchKey), UILocalise.GetLocalizedString(OnKey));
        }

        foreach (var text in OffText)
        {
            text.text = string.Format("{0}: {1}", UILocalise.GetLocalizedString(ForceTouchKey), UILocalise.GetLocalizedString(OffKey));
        }
    }

    public void Toggle()
    {
        Profile.PlayerProfile.GameSettings.ForceTouchDisabled = !Profile.PlayerProfile.GameSettings.ForceTouchDisabled;
        UpdateButtonDisplay();
        if (Profile.PlayerProfile.GameSettings.ForceTouchDisabled)
        {
            UIController.Instance.RunScreen.HideForceTouchBar();
        }
    }

    private void UpdateButtonDisplay()
    {
        // Exactly one of the two objects is active: ButtonOnToggle while force touch is enabled,
        // ButtonOffToggle while it is disabled.
        ButtonOnToggle.SetActive(!Profile.PlayerProfile.GameSettings.ForceTouchDisabled);
        ButtonOffToggle.SetActive(Profile.PlayerProfile.GameSettings.ForceTouchDisabled);
    }
}
