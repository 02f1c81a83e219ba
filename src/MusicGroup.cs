using Audio;

/// <summary>
/// The game's music: one music event whose samples are the sub-tracks, chosen by its Parameter
/// (0 default, 1 menu, 2 run, 3 finale). Switching stops the old sub-track and starts the new one.
/// </summary>
public class MusicGroup
{
    private const int k_defaultTrack = 0;
    private const int k_menuTrack = 1;
    private const int k_runTrack = 2;
    private const int k_finaleTrack = 3;

    private AudioManager m_manager;
    private string m_eventPath;
    private AudioPlayingEvent m_playing;
    private int m_subTrack = -1;

    public MusicGroup(AudioManager manager, string eventPath)
    {
        m_manager = manager;
        m_eventPath = eventPath;
    }

    public void SetDefaultTrack()
    {
        PlaySubTrack(k_defaultTrack);
    }

    public void SetMenuMusicSubTrack()
    {
        PlaySubTrack(k_menuTrack);
    }

    public void SetRunSubTrack()
    {
        PlaySubTrack(k_runTrack);
    }

    public void SetFinaleSubTrack()
    {
        PlaySubTrack(k_finaleTrack);
    }

    private void PlaySubTrack(int subTrack)
    {
        if (m_playing != null && m_subTrack == subTrack)
        {
            return;
        }

        AudioEvent music = m_manager.GetEvent(m_eventPath);
        if (music == null || music.PlayMode == null)
        {
            return;
        }

        // Playing music stops the music already playing.
        if (m_playing != null)
        {
            m_playing.Stop(true);
        }
        music.PlayMode.SetParameter(subTrack);
        m_playing = music.Play();
        m_subTrack = subTrack;
    }
}
