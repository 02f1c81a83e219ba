/*
 * Events load from Resources, are cached, and play on pooled AudioSource channels that are made on
 * first need. Update does nothing until the channels exist. After that, each frame it frees
 * channels whose source has stopped, adds to the play time of busy ones, gathers each playing
 * event once and advances its fade. The mute flags are kept in fields and applied to existing
 * channels, to new channels and to any channel handed out.
 */
using System.Collections.Generic;
using Audio;
using MelriLor.Core;
using UnityEngine;

/// <summary>
/// Owns the SFX and music channels, plays audio events by path (assets under Resources/Audio), keeps managed
/// SFX by path until stopped, mutes music and SFX, and holds the music group.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    private const string k_resourceFolder = "Audio/";

    [SerializeField]
    private int m_sfxChannelCount = 16;

    [SerializeField]
    private int m_musicChannelCount = 2;

    [SerializeField]
    private string m_musicGroupEvent = "Music/MusicGroup";

    private List<AudioChannel> m_sfxChannels;
    private List<AudioChannel> m_musicChannels;
    /// <summary>
    /// A missing asset is cached as null too, so each bad path is loaded and warned about only
    /// once.
    /// </summary>
    private Dictionary<string, AudioEvent> m_events = new Dictionary<string, AudioEvent>();
    /// <summary>
    /// Holds at most one playing instance per path, kept until StopManagedSFX or a replacing
    /// PlayManagedSFX.
    /// </summary>
    private Dictionary<string, AudioPlayingEvent> m_managed = new Dictionary<string, AudioPlayingEvent>();
    /// <summary>
    /// Rebuilt every Update, with each event listed once even when it holds several channels.
    /// </summary>
    private List<AudioPlayingEvent> m_playing = new List<AudioPlayingEvent>();
    private MusicGroup m_musicGroup;
    private bool m_muteSFX;
    private bool m_muteMusic;

    public MusicGroup MusicGroup
    {
        get
        {
            if (m_musicGroup == null)
            {
                // Built on first access with the serialized group event path.
                m_musicGroup = new MusicGroup(this, m_musicGroupEvent);
            }
            return m_musicGroup;
        }
    }

    public bool MuteSFX
    {
        get { return m_muteSFX; }
        set
        {
            m_muteSFX = value;
            ApplyMute();
        }
    }

    public bool MuteMusic
    {
        get { return m_muteMusic; }
        set
        {
            m_muteMusic = value;
            ApplyMute();
        }
    }

    public IPlayingAudioEvent PlaySFX(string eventPath)
    {
        AudioEvent audioEvent = GetEvent(eventPath);
        return audioEvent != null ? audioEvent.Play() : null;
    }

    /// <summary>
    /// Plays the event as the one managed instance of its path; a loop keeps playing until StopManagedSFX, and
    /// asking again for a loop that still plays leaves it running.
    /// </summary>
    public void PlayManagedSFX(string eventPath, bool loop = false)
    {
        AudioPlayingEvent playing;
        // A loop that still holds a channel is left running. A non-loop request always restarts.
        if (loop && m_managed.TryGetValue(eventPath, out playing) && IsPlaying(playing))
        {
            return;
        }

        // The previous instance of the path is stopped at once, so two copies never overlap.
        StopManagedSFX(eventPath, true);
        AudioEvent audioEvent = GetEvent(eventPath);
        playing = audioEvent != null ? audioEvent.Play() : null;
        if (playing == null)
        {
            return;
        }

        if (loop)
        {
            // Only SFX channels get looping, and only those still linked to this instance after
            // Play.
            CreateChannels();
            foreach (AudioChannel channel in m_sfxChannels)
            {
                if (channel.Event == playing)
                {
                    channel.Source.loop = true;
                }
            }
        }
        m_managed[eventPath] = playing;
    }

    public void StopManagedSFX(string eventPath, bool immediate = false)
    {
        AudioPlayingEvent playing;
        if (m_managed.TryGetValue(eventPath, out playing))
        {
            m_managed.Remove(eventPath);
            playing.Stop(immediate);
        }
    }

    /// <summary>
    /// The first free channel of the kind; failing that, FreeOrOldest takes over the longest-playing channel whose
    /// event is not fixed. Null when none can be had.
    /// </summary>
    public AudioChannel FindFreeChannel(bool isMusic, AudioChannelSelection channelSelection)
    {
        CreateChannels();
        AudioChannel chosen = null;
        foreach (AudioChannel channel in isMusic ? m_musicChannels : m_sfxChannels)
        {
            if (channel.Event == null)
            {
                chosen = channel;
                break;
            }
            // A busy channel is a candidate only under FreeOrOldest and only if its event is not
            // fixed. Example: with busy times 2.0, 5.5 and 1.0, chosen goes 2.0 then 5.5, and 1.0
            // loses. A free channel ends the search at once.
            if (channelSelection == AudioChannelSelection.FreeOrOldest && !channel.Event.Event.IsFixed
                && (chosen == null || channel.PlayTime > chosen.PlayTime))
            {
                chosen = channel;
            }
        }

        if (chosen != null)
        {
            if (chosen.Event != null)
            {
                // Stopping and unlinking the taken channel means the old event's Stop and fade
                // skip it, because they check that the channel still points to them.
                chosen.Source.Stop();
                chosen.Event = null;
            }
            // Re-applied so the handed-out channel matches the current mute flags.
            chosen.Source.mute = isMusic ? m_muteMusic : m_muteSFX;
        }
        return chosen;
    }

    /// <summary>
    /// The event asset at the path, loaded once. An asset without a play mode plays its first sample's Parameter.
    /// </summary>
    public AudioEvent GetEvent(string eventPath)
    {
        AudioEvent audioEvent;
        if (!m_events.TryGetValue(eventPath, out audioEvent))
        {
            // A path like "Music/Theme" loads "Audio/Music/Theme".
            audioEvent = Resources.Load<AudioEvent>(k_resourceFolder + eventPath);
            if (audioEvent == null)
            {
                Log.Warning("No audio event at " + eventPath);
            }
            else if (audioEvent.PlayMode == null && audioEvent.Samples.Count > 0)
            {
                // Without this, Play on such an asset would have no play mode to pick a sample
                // from.
                AudioEventParameterPlaymode playMode = new AudioEventParameterPlaymode(audioEvent);
                playMode.Parameter = audioEvent.Samples[0].Parameter;
                audioEvent.PlayMode = playMode;
            }
            m_events[eventPath] = audioEvent;
        }
        return audioEvent;
    }

    private void Update()
    {
        if (m_sfxChannels == null)
        {
            // No channels yet means nothing can be playing.
            return;
        }

        m_playing.Clear();
        UpdateChannels(m_sfxChannels);
        UpdateChannels(m_musicChannels);
        foreach (AudioPlayingEvent playing in m_playing)
        {
            // Fades run on unscaled time, so they go on while the time scale is zero. They run
            // after the channel pass, so an event whose channels all finished gets no fade step.
            playing.UpdateFade(Time.unscaledDeltaTime);
        }
    }

    private void UpdateChannels(List<AudioChannel> channels)
    {
        foreach (AudioChannel channel in channels)
        {
            if (channel.Event == null)
            {
                continue;
            }
            // A channel whose source has finished is free again.
            if (!channel.Source.isPlaying)
            {
                // Unlinking here is what lets IsPlaying and FindFreeChannel treat the channel as
                // free.
                channel.Event = null;
                continue;
            }
            // Only busy time accumulates, and this is the value FindFreeChannel compares when
            // picking the oldest.
            channel.PlayTime += Time.unscaledDeltaTime;
            if (!m_playing.Contains(channel.Event))
            {
                m_playing.Add(channel.Event);
            }
        }
    }

    private bool IsPlaying(AudioPlayingEvent playing)
    {
        CreateChannels();
        // An event counts as playing while any channel of either kind still links to it. A
        // finished source stops counting only after the next Update unlinks it.
        return m_sfxChannels.Exists(c => c.Event == playing) || m_musicChannels.Exists(c => c.Event == playing);
    }

    private void CreateChannels()
    {
        if (m_sfxChannels != null)
        {
            return;
        }
        // Both lists are built together, so a non-null SFX list means the music list exists too.
        // Update and ApplyMute rely on this.
        m_sfxChannels = MakeChannels("SFX Channel ", m_sfxChannelCount, false);
        m_musicChannels = MakeChannels("Music Channel ", m_musicChannelCount, true);
    }

    private List<AudioChannel> MakeChannels(string name, int count, bool isMusic)
    {
        List<AudioChannel> channels = new List<AudioChannel>(count);
        for (int i = 0; i < count; i++)
        {
            GameObject channelObject = new GameObject(name + i);
            // Parented without keeping world position, so each channel sits at the manager.
            channelObject.transform.SetParent(transform, false);
            AudioChannel channel = new AudioChannel();
            channel.Source = channelObject.AddComponent<AudioSource>();
            channel.Source.mute = isMusic ? m_muteMusic : m_muteSFX;
            if (isMusic)
            {
                // Music starts on the beat through the channel's BeatSynchronizer.
                channelObject.AddComponent<BeatSynchronizer>();
            }
            channels.Add(channel);
        }
        return channels;
    }

    private void ApplyMute()
    {
        if (m_sfxChannels == null)
        {
            // Before the channels exist, the flags are only stored and MakeChannels applies them
            // later.
            return;
        }
        m_sfxChannels.ForEach(c => c.Source.mute = m_muteSFX);
        m_musicChannels.ForEach(c => c.Source.mute = m_muteMusic);
    }

    /// <summary>
    /// One AudioSource and the event playing on it.
    /// </summary>
    public class AudioChannel
    {
        /// <summary>
        /// Null while the channel is free.
        /// </summary>
        public AudioPlayingEvent Event;
        /// <summary>
        /// Seconds of unscaled time spent playing.
        /// </summary>
        public float PlayTime;
        public AudioSource Source;
    }
}
