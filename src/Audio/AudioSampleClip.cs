using System;
using UnityEngine;
using UnityEngine.Audio;

namespace Audio
{
    /// <summary>
    /// One clip of a sample with its own gains, channel choice and start delay.
    /// </summary>
    [Serializable]
    public class AudioSampleClip
    {
        public AudioClip Clip;
        public AudioMixerGroup Mixer;
        public AudioChannelSelection ChannelSelection;
        public float Volume = 1f;
        public float Pitch = 1f;
        public bool Loop;
        public float Delay;
    }
}
