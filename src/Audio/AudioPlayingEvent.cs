// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Audio
{
    public class AudioPlayingEvent
    {
        public AudioPlayingEvent(AudioEvent audioEvent) { }
        public AudioEvent Event { get; set; }
        public bool IsMusic { get; set; }
        public float Volume { get; set; }
        public float Pitch { get; set; }
        public float Pan { get; set; }
        public void SetPlayingSample(AudioEvent.EventSample sample) { throw new System.NotImplementedException(); }
        public void AddChannelClipPair(AudioManager.AudioChannel channel, AudioSampleClip clip) { throw new System.NotImplementedException(); }
    }
}
