// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Audio;
using Data;
using MelriLor.Advertising;
using MelriLor.Analytics;
using MelriLor.Core;
using MelriLor.FenbeLio;
using MelriLor.FenbeLio.Services;
using MelriLor.PCubed;
using MelriLor.PCubed.Services;
using MelriLor.Social;
using MelriLor.Store;
using Profile;
using RemoteConfig;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Audio;
using FRPCubed.Models;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class AudioManager : MelriLor.Core.Singleton<AudioManager>
{
    public MusicGroup MusicGroup { get; set; }
    public bool MuteSFX { get; set; }
    public bool MuteMusic { get; set; }
    public IPlayingAudioEvent PlaySFX(string eventPath) { throw new System.NotImplementedException(); }
    public void PlayManagedSFX(string eventPath, bool loop = false) { throw new System.NotImplementedException(); }
    public void StopManagedSFX(string eventPath, bool immediate = false) { throw new System.NotImplementedException(); }
    public AudioManager.AudioChannel FindFreeChannel(bool isMusic, AudioChannelSelection channelSelection) { throw new System.NotImplementedException(); }

    public class AudioChannel
    {
        public AudioPlayingEvent Event;
        public float PlayTime;
        public AudioSource Source;
    }
}
