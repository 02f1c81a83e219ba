/*
 * A play mode that picks a sample by matching its Parameter against the current parameter value,
 * which callers change through SetParameter.
 */
using UnityEngine;

namespace Audio
{
	public class AudioEventParameterPlaymode : AudioEventPlaymode
	{
		public AudioEvent Parent;

		[Tooltip("Initial value parameter takes in order to select sample to play")]
		public int Parameter;

		public AudioEventParameterPlaymode()
		{
		}

		public AudioEventParameterPlaymode(AudioEvent parent)
		{
			Parent = parent;
		}

		public override void Play(AudioPlayingEvent audio)
		{
			// Only the first matching sample plays, so any later sample with the same Parameter
			// value is never reached.
			foreach(var sample in Parent.Samples)
			{
				if(sample.Parameter == Parameter)
				{
					sample.Play(audio);
					return;
				}
			}

			audio.SetPlayingSample(null);  // Nothing is playing
		}

		public override void SetParameter(int param)
		{
			Parameter = param;
		}

		public override int GetParameter()
		{
			return Parameter;
		}

		/// <summary>
		/// After a restart, only samples whose Parameter is 0 match.
		/// </summary>
		public override void Restart()
		{
			Parameter = 0;
		}
	}
}
