using UnityEngine;
using UnityEngine.UI;

public class UISkinReward : MonoBehaviour 
{
    public Image Icon;
    public Text Description;

	
    private Skin m_skin;

    /// <summary>
    /// Releases the previous skin, loads the prize sprite and keeps the skin so UnloadResources can
    /// release it. A null skin is logged and leaves the previous skin in place.
    /// </summary>
    public void Populate(Skin skin)
    {
        if (skin == null)
        {
            MelriLor.Core.Log.Error("Skin is null.");
            return;
        }

        UnloadResources();
        m_skin = skin;
        Icon.sprite = skin.PrizeIcon.LoadAs<Sprite>(true);
        Utilities.SetText(Description, skin.LocalisedName);
    }

    /// <summary>
    /// Releases only the skin set by the last Populate. Later calls do nothing until Populate runs
    /// again.
    /// </summary>
    public void UnloadResources()
    {
        if(m_skin != null)
        {
            m_skin.PrizeIcon.Unload();
            m_skin = null;
        }
    }
}
