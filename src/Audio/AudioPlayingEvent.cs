using System.Collections.Generic;
using UnityEngine;

namespace Audio
{
    /// <summary>
    /// One play of an AudioEvent: the channels its clips took, its stop and its fade-out.
    /// </summary>
    public class AudioPlayingEvent : IPlayingAudioEvent
    {
        private List<AudioManager.AudioChannel> m_channels = new List<AudioManager.AudioChannel>();
        private List<float> m_volumes = new List<float>();
        private float m_fadeTime = -1f;

        public AudioPlayingEvent(AudioEvent audioEvent)
        {
            Event = audioEvent;
        }

        public AudioEvent Event { get; private set; }
        public bool IsMusic { get { return Event.IsMusic; } }
        public float Volume { get; } = 1f;
        public float Pitch { get; } = 1f;
        public float Pan { get; }
        public AudioEvent.EventSample PlayingSample { get; private set; }

        public void SetPlayingSample(AudioEvent.EventSample sample)
        {
            PlayingSample = sample;
        }

        public void AddChannelClipPair(AudioManager.AudioChannel channel, AudioSampleClip clip)
        {
            m_channels.Add(channel);
            m_volumes.Add(channel.Source.volume);
        }

        /// <summary>
        /// Stops at once, or fades out along the event's FadeOut curve first when it has one.
        /// </summary>
        public void Stop(bool immediate)
        {
            if (!immediate && Event.DoFadeOut && Event.FadeOut != null)
            {
                if (m_fadeTime < 0f)
                {
                    m_fadeTime = 0f;
                }
                return;
            }

            foreach (AudioManager.AudioChannel channel in m_channels)
            {
                // A channel taken over by another event is left alone.
                if (channel.Event == this)
                {
                    channel.Source.Stop();
                    channel.Event = null;
                }
            }
            m_channels.Clear();
            m_volumes.Clear();
            m_fadeTime = -1f;
        }

        /// <summary>
        /// Advances a fade-out; the event stops once the FadeOut curve reaches zero.
        /// </summary>
        public void UpdateFade(float deltaTime)
        {
            if (m_fadeTime < 0f)
            {
                return;
            }

            m_fadeTime += deltaTime;
            float gain = Mathf.Clamp01(Event.FadeOut.Evaluate(m_fadeTime));
            if (gain <= 0f)
            {
                Stop(true);
                return;
            }

            for (int i = 0; i < m_channels.Count; i++)
            {
                if (m_channels[i].Event == this)
                {
                    m_channels[i].Source.volume = m_volumes[i] * gain;
                }
            }
        }
    }
}
