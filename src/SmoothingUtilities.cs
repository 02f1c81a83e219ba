/*
 * Animates a float from one value to another as a coroutine run on an owning MonoBehaviour,
 * calling back with each frame's value. FloatLerp only builds the Smoother, and nothing moves
 * until Play is called. Delay is read as soon as Play starts the coroutine, so it must be set
 * before then.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Value animations run as coroutines on their owner.
/// </summary>
public static class SmoothingUtilities
{
    public static SmoothingUtilities.Smoother FloatLerp(MonoBehaviour owner, float from, float to, float duration, Action<float> onValueChanged)
    {
        return new Smoother(owner, from, to, duration, onValueChanged);
    }

    /// <summary>
    /// After Delay seconds, moves a value from one end to the other over the duration, reporting each frame.
    /// </summary>
    public class Smoother
    {
        private readonly MonoBehaviour m_owner;
        private readonly float m_from;
        private readonly float m_to;
        private readonly float m_duration;
        private readonly Action<float> m_onValueChanged;

        public Smoother(MonoBehaviour owner, float from, float to, float duration, Action<float> onValueChanged)
        {
            m_owner = owner;
            m_from = from;
            m_to = to;
            m_duration = duration;
            m_onValueChanged = onValueChanged;
        }

        public float Delay { get; set; }

        public event Action<SmoothingUtilities.Smoother> OnFinished;

        public void Play()
        {
            m_owner.StartCoroutine(Run());
        }

        private IEnumerator Run()
        {
            if (Delay > 0f)
            {
                yield return new WaitForSeconds(Delay);
            }
            // Each frame reports the lerp at time/duration. With duration 0.5 and 0.2-second
            // frames, it reports fractions 0, 0.4 and 0.8 and then exits. A zero duration skips
            // the loop.
            for (float time = 0f; time < m_duration; time += Time.deltaTime)
            {
                m_onValueChanged(Mathf.Lerp(m_from, m_to, time / m_duration));
                yield return null;
            }
            // The loop stops short of the end, so the exact target is always reported last, even
            // when the duration is zero.
            m_onValueChanged(m_to);
            if (OnFinished != null)
            {
                OnFinished(this);
            }
        }
    }
}
