using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class BeatSynchronizer : MonoBehaviour
{
    public delegate void AudioStartAction(double syncTime, BeatSynchronizer sync);
    public static event AudioStartAction OnAudioStart;

    public float bpm = 115;
    bool m_started;

    void Start()
    {
        if (!m_started)
        {
            m_started = true;
            // A clip already playing, such as music started on a new channel, is not restarted.
            if (GetComponent<AudioSource>().clip != null && !GetComponent<AudioSource>().isPlaying)
            {
                Play(0);
            }
        }
    }

    void OnEnable()
    {
        if (m_started && GetComponent<AudioSource>().clip != null)
        {
            // OnEnable runs before Start, so Start plays the first enable; later re-enables
            // restart the clip from now.
            Play(0);
        }
    }

    public void Play(float delay)
    {
        // Scheduling on the DSP clock gives listeners an exact start, e.g. dspTime 10.0 with delay
        // 0.5 starts at 10.5.
        double audioStart = AudioSettings.dspTime;
        audioStart += delay;
        this.GetComponent<AudioSource>().PlayScheduled(audioStart);
        if (OnAudioStart != null)
        {
            OnAudioStart(audioStart, this);
        }
    }
}

namespace SynchronizerData
{
    public struct BeatDecimalValues
    {
        static float dottedBeatModifier = 1.5f;

        /// <summary>
        /// Note lengths in beats, indexed from 0 (zero length); each second entry divides by 1.5,
        /// e.g. 4 / 1.5 ≈ 2.667.
        /// </summary>
        public static float[] values = new float[]
        {
            0.0f,
            4.0f,
            4.0f / dottedBeatModifier,
            2.0f,
            2.0f / dottedBeatModifier,
            1.0f,
            1.0f / dottedBeatModifier,
            0.5f,
            0.5f / dottedBeatModifier,
            0.25f,
            0.25f / dottedBeatModifier
        };
    }
}
