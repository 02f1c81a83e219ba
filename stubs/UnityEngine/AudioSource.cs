// Stand-in for the Unity engine: AudioSource; nothing is heard, settings are kept and playback is timed on the DSP clock.
using UnityEngine.Audio;

namespace UnityEngine;

public sealed class AudioSource : Behaviour
{
    [System.NonSerialized] private bool m_playing;
    [System.NonSerialized] private bool m_paused;
    [System.NonSerialized] private double m_startDsp;
    [System.NonSerialized] private double m_pausedAt;

    public AudioClip clip { get; set; }
    /// <summary>
    /// Volume, mute, pan and mixer group are only stored in this stub; Unity applies them to the
    /// sound it outputs.
    /// </summary>
    public float volume { get; set; } = 1f;
    public float pitch { get; set; } = 1f;
    public float panStereo { get; set; }
    public bool loop { get; set; }
    public bool mute { get; set; }
    public bool playOnAwake { get; set; } = true;
    public AudioMixerGroup outputAudioMixerGroup { get; set; }

    public bool isPlaying
    {
        get
        {
            if (!m_playing || m_paused || clip == null)
            {
                return false;
            }
            if (!loop && Elapsed() * System.Math.Abs(pitch) >= clip.length)
            {
                m_playing = false;
            }
            return m_playing;
        }
    }

    public float time
    {
        get
        {
            if (!m_playing || clip == null || clip.length <= 0f)
            {
                return 0f;
            }
            double position = System.Math.Max(0.0, Elapsed()) * System.Math.Abs(pitch);
            return (float)(loop ? position % clip.length : System.Math.Min(position, clip.length));
        }
        set
        {
            m_startDsp = Now() - value / System.Math.Max(0.0001, System.Math.Abs(pitch));
        }
    }

    private double Now() => m_paused ? m_pausedAt : AudioSettings.dspTime;

    private double Elapsed() => Now() - m_startDsp;

    public void Play() => PlayScheduled(AudioSettings.dspTime);
    public void PlayDelayed(float delay) => PlayScheduled(AudioSettings.dspTime + delay);

    public void PlayScheduled(double time)
    {
        m_playing = true;
        m_paused = false;
        m_startDsp = time;
    }

    public void Stop()
    {
        m_playing = false;
        m_paused = false;
    }

    public void Pause()
    {
        if (m_playing && !m_paused)
        {
            m_paused = true;
            m_pausedAt = AudioSettings.dspTime;
        }
    }

    public void UnPause()
    {
        if (m_paused)
        {
            m_startDsp += AudioSettings.dspTime - m_pausedAt;
            m_paused = false;
        }
    }
}
