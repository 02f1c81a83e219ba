// Stands in for ReplayKit: unavailable here unless a test sets Supported.
using MelriLor.Core;

namespace MelriLor.Social
{
    public class ScreenRecorder : Singleton<ScreenRecorder>
    {
        public bool Supported;
        private bool m_enabled;

        public bool ReplayKitAvailable()
        {
            return Supported;
        }

        public bool ReplayKitEnabled()
        {
            return Supported && m_enabled;
        }

        /// <summary>Nothing records while ReplayKit is missing, so there is nothing to stop.</summary>
        public void StopRecording()
        {
        }

        public void ToggleRecordingEnabled(bool enabled)
        {
            m_enabled = enabled && Supported;
        }
    }
}
