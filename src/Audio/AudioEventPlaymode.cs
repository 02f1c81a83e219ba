using UnityEngine;

namespace Audio
{
	// Base class that handles how an event should be played.
	// Base class does nothing, but could be used to play everything at once.
	// Each event MUST have a PlayMode that drives selection.  Multiple events can share play modes

	public class AudioEventPlaymode : ScriptableObject
	{
		/// <summary>
		/// Does nothing by default; subclasses choose the samples.
		/// </summary>
		public virtual void Play(AudioPlayingEvent audio)
		{
		}

		public virtual void SetParameter(int param)
		{
		}

		public virtual int GetParameter()
		{
			return 0;
		}

		public virtual void Restart()
		{
		}
	}
}
