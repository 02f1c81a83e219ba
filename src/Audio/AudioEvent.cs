/*
 * Defines an audio event asset: a list of samples, each a set of clips, plus event-wide flags for
 * music, looping, fading and random pitch. Play creates an AudioPlayingEvent and hands it to the
 * event's PlayMode, which picks samples. A chosen sample claims a free AudioManager channel per
 * clip, sets its clip, volume, pitch and pan, starts it and records the channel with the playing
 * event.
 */
using System;
using System.Collections.Generic;
using MelriLor.Core;
using UnityEngine;

namespace Audio
{
	public class AudioEvent : ScriptableObject
	{
		[Serializable]
		public class EventSample
		{
			[Tooltip("Sample to play")]
			public AudioSample Sample;

			[Range(0f, 2f)]
			[Tooltip("Volume: This is multiplied against the individual clip volumes")]
			public float Volume = 1f;

			[Range(0f, 2f)]
			[Tooltip("Pitch: This is multiplied against the individual clip pitches")]
			public float Pitch = 1f;

			[Tooltip("Set sample play order: <b>Random:</b> The weight with which this sample will be selected. <b>Sequential:</b> The number of times this sample will repeat before advancing to the next. <b>Parameter:</b> This sample will play if it matches the events current Parameter value.")]
			public int Parameter = 1;

			//Play all audio in the sample that is relevant
			public void Play(AudioPlayingEvent audio)
			{
				// The playing event learns its current sample before any channel starts, even if
				// no channel turns out to be free.
				audio.SetPlayingSample(this);

				foreach(var clip in Sample.Clips)
				{
					AudioManager.AudioChannel channel = AudioManager.Instance.FindFreeChannel(audio.IsMusic, clip.ChannelSelection);

                    // With no free channel this clip is skipped, while the rest of the sample
                    // still plays.
                    if (channel == null)
                    {
                        continue;
                    }

					channel.Event = audio;
					channel.PlayTime = 0f;


					if(clip.Mixer != null)
					{
						channel.Source.outputAudioMixerGroup = clip.Mixer;
					}

					channel.Source.clip = clip.Clip;
					// Volumes multiply: clip 0.8, sample 1.5 and event 0.5 give 0.8 × 1.5 × 0.5 =
					// 0.6.
					channel.Source.volume = clip.Volume * Volume * audio.Volume;
					channel.Source.pitch = clip.Pitch * Pitch * audio.Pitch;
					channel.Source.panStereo = audio.Pan;
					channel.Source.loop = clip.Loop;

					if (audio.Event.DoRandomPitch)
					{
						// The min and max are added to the computed pitch: a pitch of 1.0 with min
						// -0.2 and max 0.1 picks a value between 0.8 and 1.1.
						channel.Source.pitch = UnityEngine.Random.Range(channel.Source.pitch + audio.Event.RandomPitchMin, channel.Source.pitch + audio.Event.RandomPitchMax);
					}

					//If the audio is marked as music then the beat synch will determine when to play
					if(audio.IsMusic)
					{
						// Music clips are started by the BeatSynchronizer, which must sit on the
						// source's game object, instead of directly through PlayDelayed.
						channel.Source.gameObject.GetComponent<BeatSynchronizer>().Play(clip.Delay);
					}
					else
					{
						channel.Source.PlayDelayed(clip.Delay);
					}

                    audio.AddChannelClipPair(channel, clip);
				}
			}
		}
		
		[Tooltip("Determines whether event should be considered Music. The default action for playing music is to stop all other playing music.")]
		public bool IsMusic;

		[Tooltip("Event will automatically play next sample when finished. Note that this is different from looping clips, which loop within a single sample. Obviously if any of the samples have looping clips then the sample will never finish, so the event can't loop.")]
		public bool Loop;

		[Tooltip("If Fixed it cannot be replaced until it is finished.")]
		public bool IsFixed;

		public AudioEventPlaymode PlayMode;   //. How the Event will behave when told to play

		[Tooltip("Adjust volume when event starts.  Event will fade between each sample when looping.")]
		public AnimationCurve FadeIn; //. Volume Fade in function

        public bool DoFadeIn;

		[Tooltip("Adjust volume when event stops.  Event will fade between each sample when looping.")]
		public AnimationCurve FadeOut;  //. Volume Fade out function

        public bool DoFadeOut;

        [Range(-1f, 1f)]
		[Tooltip("Pitch: This is multiplied with any event specific pitch")]
		public float RandomPitchMin;

		[Range(-1f, 1f)]
		[Tooltip("Pitch: This is multiplied with any event specific pitch")]
		public float RandomPitchMax;

		public bool DoRandomPitch;

		public List<EventSample> Samples = new List<EventSample>();            //.All possible samples this event can play

		public AudioPlayingEvent Play()
		{
			if(Samples.Count == 0)
			{
				return null;
			}

			AudioPlayingEvent evt = new AudioPlayingEvent(this);

			// With no PlayMode the event is still returned, but no sample has been started.
			if(PlayMode != null)
			{
				PlayMode.Play(evt);
			}

			return evt;
		}
	}

}
