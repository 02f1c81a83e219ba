using RemoteConfig;
using UnityEngine;

/// <summary>
/// Holds the remote config settings, starting from the defaults shipped with the game.
/// </summary>
public class RemoteConfigManager : MelriLor.Core.Singleton<RemoteConfigManager>
{
    private FRRemoteConfigSettings m_settings;

    public FRRemoteConfigSettings Settings
    {
        get
        {
            if (m_settings == null)
            {
                m_settings = Resources.Load<FRRemoteConfigSettings>("Data/RemoteConfigSettings");
            }
            return m_settings;
        }
    }
}
