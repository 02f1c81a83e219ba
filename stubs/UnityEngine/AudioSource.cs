// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; }
        public float pitch { get; set; }
        public float panStereo { get; set; }
        public bool loop { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; set; }
        public void Stop() { throw new System.NotImplementedException(); }
        public void PlayDelayed(float delay) { throw new System.NotImplementedException(); }
        public void PlayScheduled(double time) { throw new System.NotImplementedException(); }
    }
}
