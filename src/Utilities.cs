using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Extension helpers shared by the UI and the level.
/// </summary>
public static class Utilities
{
    /// <summary>Thousands grouped: 12345 gives "12,345".</summary>
    public static string FormatCurrency(this int amount)
    {
        return amount.ToString("N0", CultureInfo.InvariantCulture);
    }

    /// <summary>Metres, thousands grouped: 1500 gives "1,500m".</summary>
    public static string FormatDistanceWithMeasurement(this int distance)
    {
        return distance.FormatCurrency() + "m";
    }

    public static void SetText(this Text text, string value)
    {
        if (text != null && text.text != value)
        {
            text.text = value;
        }
    }

    public static void ToggleObject(this GameObject obj, bool enable)
    {
        if (obj != null && obj.activeSelf != enable)
        {
            obj.SetActive(enable);
        }
    }

    public static void ToggleObject(this Component obj, bool enable)
    {
        if (obj != null)
        {
            obj.gameObject.ToggleObject(enable);
        }
    }

    /// <summary>
    /// Stops the animators under a root that is about to be destroyed.
    /// </summary>
    public static void CleanUpAnimation(GameObject root)
    {
        if (root == null)
        {
            return;
        }
        foreach (Animator animator in root.GetComponentsInChildren<Animator>(true))
        {
            animator.enabled = false;
        }
    }
}
