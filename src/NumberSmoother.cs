/*
 * Eases a value linearly from a start to a target, once per frame. Initialise stores the run and
 * its callbacks, and Play starts it. Update advances the elapsed time and reports the new value;
 * on reaching the duration, it stops, clears IsInitialised and calls the finish callback.
 */
using System;
using UnityEngine;

/// <summary>
/// Moves a number from a start to a target over a duration once played, reporting each frame's value.
/// </summary>
public class NumberSmoother : MonoBehaviour
{
    private float m_start;
    private Action<float> m_onValueChanged;
    private Action<NumberSmoother> m_onFinished;

    public bool IsInitialised { get; private set; }
    public bool IsSmoothing { get; private set; }
    public float Duration { get; private set; }
    public float ElapsedTime { get; private set; }
    public float Current { get; private set; }
    public float Target { get; private set; }

    public void Initialise(float start, float target, float duration, Action<float> onValueChanged, Action<NumberSmoother> onFinished)
    {
        m_start = start;
        Current = start;
        Target = target;
        Duration = duration;
        ElapsedTime = 0f;
        m_onValueChanged = onValueChanged;
        m_onFinished = onFinished;
        IsInitialised = true;
    }

    public void Play()
    {
        // Play before Initialise does nothing, and each run must be initialised again, since
        // finishing clears IsInitialised.
        IsSmoothing = IsInitialised;
    }

    void Update()
    {
        if (!IsSmoothing)
        {
            return;
        }

        // Clamping keeps the last frame from overshooting; for start 0, target 10, duration 2 and
        // 0.5 s elapsed, Current is 2.5.
        ElapsedTime = Mathf.Min(ElapsedTime + Time.deltaTime, Duration);
        // A zero duration jumps straight to the target on the first frame.
        Current = Duration > 0f ? Mathf.Lerp(m_start, Target, ElapsedTime / Duration) : Target;
        if (m_onValueChanged != null)
        {
            m_onValueChanged(Current);
        }

        if (ElapsedTime >= Duration)
        {
            IsSmoothing = false;
            IsInitialised = false;
            if (m_onFinished != null)
            {
                m_onFinished(this);
            }
        }
    }
}
