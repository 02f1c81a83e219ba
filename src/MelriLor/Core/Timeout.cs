/*
 * Tracks a span of game time: SaveTime marks the start, SetTimeout sets its length, and HasExpired
 * compares Time.time against both.
 */
using UnityEngine;

namespace MelriLor.Core
{
    /// <summary>Expires a set number of seconds after the saved time.</summary>
    public class Timeout
    {
        private float m_savedTime;
        private float m_seconds;

        public Timeout() { }

        public bool HasExpired()
        {
            // Saved at 10 with 2.5 seconds, it expires from 12.5 on; before either setter runs,
            // both fields are 0, so it reports expired at once.
            return Time.time - m_savedTime >= m_seconds;
        }

        public void SaveTime()
        {
            m_savedTime = Time.time;
        }

        public void SetTimeout(float seconds)
        {
            m_seconds = seconds;
        }
    }
}
