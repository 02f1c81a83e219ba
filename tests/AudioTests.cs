/*
 * Checks the audio layer: parameter-driven event playback with its gain and pitch maths,
 * animator-state sound triggers, managed looping SFX under mute, the music group's sub-tracks,
 * channel stealing, and the beat synchronizer's scheduled starts. Tests read the manager's private
 * channel lists by field name, so renaming those fields breaks them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Audio;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AudioTests : TestScene
    {
        private static List<AudioManager.AudioChannel> Channels(bool music = false)
        {
            // Reads the private channel list through reflection, so tests can see which event each
            // channel holds.
            return Get<List<AudioManager.AudioChannel>>(AudioManager.Instance, music ? "m_musicChannels" : "m_sfxChannels");
        }

        /// <summary>An event whose samples (clip volume 0.8, sample volume 0.5) have the given Parameters.</summary>
        private static AudioEvent MakeEvent(params int[] parameters)
        {
            // Each parameter gets its own one-clip sample; the parameter play mode then plays the
            // sample whose Parameter equals the value set on it.
            AudioEvent audioEvent = new AudioEvent();
            foreach (int parameter in parameters)
            {
                AudioSample sample = new AudioSample();
                sample.Clips.Add(new AudioSampleClip { Volume = 0.8f });
                audioEvent.Samples.Add(new AudioEvent.EventSample { Sample = sample, Volume = 0.5f, Parameter = parameter });
            }
            audioEvent.PlayMode = new AudioEventParameterPlaymode(audioEvent);
            return audioEvent;
        }

        private static void Call(object target, string method)
        {
            // GetMethod returns null for a wrong name, so a renamed method fails here. No
            // arguments are passed, so only parameterless methods can be called this way.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, null);
        }

        [Fact]
        public void EventPlaysTheMatchingSampleWithGainsMultipliedAndNothingWithoutAMatch()
        {
            AudioEvent audioEvent = MakeEvent(1, 2);
            // Gains multiply: clip 0.8 × event-sample 0.25 = 0.2 on the source. With min and max
            // both at 0.1 the random pitch is fixed, giving pitch 1.1.
            audioEvent.Samples[1].Volume = 0.25f;
            audioEvent.DoRandomPitch = true;
            audioEvent.RandomPitchMin = audioEvent.RandomPitchMax = 0.1f;
            audioEvent.PlayMode.SetParameter(2);

            AudioPlayingEvent playing = audioEvent.Play();

            AudioManager.AudioChannel channel = Channels()[0];
            Assert.Same(audioEvent.Samples[1], playing.PlayingSample);
            Assert.Same(playing, channel.Event);
            Assert.Equal(0.2f, channel.Source.volume, 3);
            Assert.Equal(1.1f, channel.Source.pitch, 3);

            // Parameter 3 matches no sample: Play still returns an event, with no sample, and the
            // second channel stays empty.
            audioEvent.PlayMode.SetParameter(3);
            Assert.Null(audioEvent.Play().PlayingSample);
            Assert.Null(Channels()[1].Event);
        }

        [Fact]
        public void AnimStateSFXPlaysOnEnterAndStopsOnExit()
        {
            AnimStateSFX global = new AnimStateSFX { AudioEvent = "SFX/UI/Button", StopOnExit = true };
            // OnEnable is called by hand because the behaviour is made with new and not by an
            // animator.
            Call(global, "OnEnable");
            global.OnStateEnter(null, default(AnimatorStateInfo), 0);
            Assert.Same(AudioManager.Instance.GetEvent("SFX/UI/Button"), Channels()[0].Event.Event);
            global.OnStateExit(null, default(AnimatorStateInfo), 0);
            Assert.Null(Channels()[0].Event);

            // A bare name does not resolve on its own; once EventPath supplies the prefix,
            // EventPath + AudioEvent is what plays.
            AnimStateSFX local = new AnimStateSFX { AudioEvent = "Continue" };
            Call(local, "OnEnable");
            local.OnStateEnter(null, default(AnimatorStateInfo), 0);
            Assert.Null(Channels()[0].Event);
            local.EventPath = "SFX/UI/";
            local.OnStateEnter(null, default(AnimatorStateInfo), 0);
            Assert.Same(AudioManager.Instance.GetEvent("SFX/UI/Continue"), Channels()[0].Event.Event);
        }

        [Fact]
        public void ManagedLoopsPlayOnceUntilStoppedAndFollowTheMute()
        {
            AudioManager audio = AudioManager.Instance;
            // Playing the same managed loop again, even 60 frames on, reuses the channel it
            // already holds, so exactly one channel is busy.
            audio.PlayManagedSFX("SFX/UI/HarddriveLoop", true);
            AudioPlayingEvent first = Channels()[0].Event;
            Frames(60);
            audio.PlayManagedSFX("SFX/UI/HarddriveLoop", true);
            AudioManager.AudioChannel loop = Channels().Single(c => c.Event != null);
            Assert.Same(first, loop.Event);
            Assert.True(loop.Source.loop);

            // MuteSFX applies both to the running loop and to a button sound started while muted,
            // and lifting it unmutes the loop.
            audio.MuteSFX = true;
            audio.PlayManagedSFX(UIScreen.ButtonSFX);
            Assert.True(loop.Source.mute);
            Assert.True(Channels()[1].Source.mute);
            audio.MuteSFX = false;
            Assert.False(loop.Source.mute);

            // Stopping by name clears only that loop; the button sound's channel keeps its event.
            audio.StopManagedSFX("SFX/UI/HarddriveLoop");
            Assert.Null(loop.Event);
            Assert.NotNull(Channels()[1].Event);
        }

        [Fact]
        public void MusicGroupSwitchesSubTracksOnTheMusicChannels()
        {
            AudioManager audio = AudioManager.Instance;
            // The default track plays parameter 0 on the first music channel, and the mute carries
            // over to it.
            audio.MuteMusic = true;
            audio.MusicGroup.SetDefaultTrack();
            Assert.Equal(0, Channels(true)[0].Event.PlayingSample.Parameter);
            Assert.True(Channels(true)[0].Source.mute);

            // The run sub-track plays parameter 2 on a single music channel, and no music event
            // lands on an SFX channel.
            audio.MusicGroup.SetRunSubTrack();
            AudioManager.AudioChannel playing = Channels(true).Single(c => c.Event != null);
            Assert.Equal(2, playing.Event.PlayingSample.Parameter);
            Assert.All(Channels(), c => Assert.Null(c.Event));
        }

        [Fact]
        public void ChannelsAreFreeFirstThenTheOldestUnfixedOne()
        {
            AudioManager audio = Make<AudioManager>();
            // Two SFX channels, both then taken: one by a fixed event, one by a normal event.
            Set(audio, "m_sfxChannelCount", 2);
            AudioEvent fixedEvent = MakeEvent(0);
            fixedEvent.IsFixed = true;
            fixedEvent.Play();
            MakeEvent(0).Play();
            Channels()[0].PlayTime = 5f;
            Channels()[1].PlayTime = 1f;

            // FreeOnly finds nothing while both are busy. FreeOrOldest takes channel 1, stops its
            // event before returning it, and leaves the fixed event on channel 0 playing.
            Assert.Null(audio.FindFreeChannel(false, AudioChannelSelection.FreeOnly));
            AudioManager.AudioChannel taken = audio.FindFreeChannel(false, AudioChannelSelection.FreeOrOldest);
            Assert.Same(Channels()[1], taken);
            Assert.Null(taken.Event);
            Assert.True(Channels()[0].Event.Event.IsFixed);
        }

        [Fact]
        public void BeatSynchronizerPlaysItsClipAtStartSchedulesAfterTheDelayAndPlaysAgainWhenReEnabled()
        {
            BeatSynchronizer sync = Make<AudioSource>("Music").gameObject.AddComponent<BeatSynchronizer>();
            sync.GetComponent<AudioSource>().clip = AudioClip.Create("Music", 44100, 1, 44100, false);
            List<double> starts = new List<double>();
            BeatSynchronizer.AudioStartAction listener = (time, source) => starts.Add(time);
            BeatSynchronizer.OnAudioStart += listener;
            try
            {
                // The clip starts once on its own within two frames. Play(0.5) reports dspTime +
                // 0.5 as the start; re-enabling the object reports the current dspTime and plays
                // the source again.
                Frames(2);
                Assert.Single(starts);
                sync.Play(0.5f);
                Assert.Equal(AudioSettings.dspTime + 0.5, starts[1], 5);

                sync.gameObject.SetActive(false);
                sync.gameObject.SetActive(true);
                Assert.Equal(AudioSettings.dspTime, starts[2], 5);
                Assert.True(sync.GetComponent<AudioSource>().isPlaying);
            }
            finally
            {
                // The event is static, so the listener is removed even when an assertion fails;
                // otherwise it would keep collecting in later tests.
                BeatSynchronizer.OnAudioStart -= listener;
            }
        }
    }
}
