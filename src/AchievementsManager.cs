using MelriLor.Core;

/// <summary>
/// The platform's achievements. No achievements service is reachable here, so it reports that and shows nothing.
/// </summary>
public class AchievementsManager : MelriLor.Core.Singleton<AchievementsManager>
{
    private bool m_initialised;

    public void Initialise()
    {
        if (!m_initialised)
        {
            m_initialised = true;
            Log.Debug("AchievementsManager | no achievements service on this platform");
        }
    }

    public void ShowAchievementsUI()
    {
        if (!m_initialised)
        {
            Initialise();
        }
        Log.Warning("AchievementsManager | achievements UI unavailable");
    }
}
