using MelriLor.Core;
using UnityEngine;

/// <summary>
/// The platform's achievements, through Unity's Social API: Initialise signs the local user in, and the achievements
/// UI shows once signed in. A failed sign-in is tried again on the next Initialise.
/// </summary>
public class AchievementsManager : MelriLor.Core.Singleton<AchievementsManager>
{
    private bool m_initialised;

    public void Initialise()
    {
        if (!m_initialised)
        {
            m_initialised = true;
            Social.localUser.Authenticate(OnAuthenticated);
        }
    }

    private void OnAuthenticated(bool success)
    {
        m_initialised = success;
        Log.Debug("AchievementsManager | signed in: {0}", success);
    }

    public void ShowAchievementsUI()
    {
        if (!m_initialised)
        {
            Initialise();
        }
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            Log.Warning("AchievementsManager | not signed in: achievements UI unavailable");
        }
    }
}
