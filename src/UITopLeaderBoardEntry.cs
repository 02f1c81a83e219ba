/*
 * Extends a leaderboard row for the top spot with a ship image, extra objects and row highlight
 * colours. Each Show call picks a skin to preview: the top tier's skin reward when reward tiers
 * are ready and it has one, otherwise the current ship's first skin, and loads that skin's
 * leaderboard texture. The loaded resource is kept so the next load or UnloadResources can release
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITopLeaderBoardEntry : UILeaderBoardEntry {

    public RawImage ShipImage;
    public GameObject Perks;
    public GameObject Ship;
    public GameObject[] AdditionalObjToShowHide;
    public Image RowBackground;
    public Color RowBackgroundHighlightColor;
    public Color RowBackgroundNormalColor;
    public Color TextHighlightColor;
    public Color TextNormalColor;

    /// <summary>
    /// Texture resource currently shown; unloaded before a new one is loaded so only one is held.
    /// </summary>
    private ResourcesObject m_topLeaderboardResource;
    
    public void UpdatePerkInfo()
    {
    }


    public override void Show(bool show)
    {
		// Runs even when hiding the row, so the image is reloaded on every Show call.
		ShowNextWeeksSkinPrize();

        base.Show(show);
        // Perks stays hidden whatever show is, while the ship, background and extra objects follow
        // it.
        Perks.SetActive(false);
        Ship.SetActive(show);
        RowBackground.gameObject.SetActive(show);
        foreach(GameObject obj in AdditionalObjToShowHide)
        {
            obj.SetActive(show);
        }
    }


	private void ShowNextWeeksSkinPrize()
	{
        if(!MelriLor.Core.Singleton<RewardTierManager>.Instance.RewardTiersReady)
        {
            SetTopImage(MelriLor.Core.Singleton<ShipManager>.Instance.CurrentShip.Skins[0]);
            return;
        }

		RewardTier topTier = MelriLor.Core.Singleton<RewardTierManager>.Instance.GetRewardTier(1);

		Skin skinReward = SkinRewardUtilities.GetSkinReward(topTier);
		if(skinReward != null)
		{
			SetTopImage(skinReward);
		}
		else
		{
            SetTopImage(MelriLor.Core.Singleton<ShipManager>.Instance.CurrentShip.Skins[0]);
		}
	}

    private void SetTopImage(Skin skin)
    {
        if(ShipImage != null && skin != null)
        {
            if (m_topLeaderboardResource != null)
            {
                m_topLeaderboardResource.Unload();
            }

            m_topLeaderboardResource = skin.Data.TopLeaderboard;
            ShipImage.texture = m_topLeaderboardResource.LoadAs<Texture>(true);

            if (ShipImage.texture != null)
            {
                // Only a band 0.2 high of the texture is shown, starting at the skin's UV offset;
                // e.g. offset (0, 0.4) shows V from 0.4 to 0.6.
                Rect rect = ShipImage.uvRect;
                rect.height = .2f;
				rect.x = skin.Data.TopLeaderboardOffsetUV.x;
				rect.y = skin.Data.TopLeaderboardOffsetUV.y;
                ShipImage.uvRect = rect;
            }
        }
    }

	public void UnloadResources()
	{
        if (m_topLeaderboardResource != null)
        {
            m_topLeaderboardResource.Unload();
            m_topLeaderboardResource = null;
            Rect rect = ShipImage.uvRect;
            // Zero height leaves no visible texture area until SetTopImage sets the band again.
            rect.height = 0f;
            ShipImage.uvRect = rect;
        }
	}

    public void HighlightRow(bool highlight)
    {
        if(highlight)
        {
            RowBackground.color = RowBackgroundHighlightColor;

            NameLabel.color = TextHighlightColor;
            DistanceLabel.color = TextHighlightColor;
        }
        else
        {
            RowBackground.color = RowBackgroundNormalColor;

            NameLabel.color = TextNormalColor;
            DistanceLabel.color = TextNormalColor;
        }
    }

}
