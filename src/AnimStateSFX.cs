/*
 * Plays a sound through the AudioManager singleton when an animator state is entered and, if
 * StopOnExit is set, stops it when the state is exited. Event names beginning with "SFX/" are
 * played as given; other names play only once EventPath has been set, with that path put in front
 * of the name.
 */
using UnityEngine;
using MelriLor.Core;
using Audio;

public class AnimStateSFX : StateMachineBehaviour
{
    public string AudioEvent;

    [System.NonSerialized]
    public string EventPath;

    public bool StopOnExit;

	private bool m_globalPath = false;
	private IPlayingAudioEvent m_playingEvent = null;
	
	private void OnEnable()
	{
		if(!string.IsNullOrEmpty(AudioEvent))
		{
			m_globalPath = AudioEvent.StartsWith("SFX/");
		}
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if(m_globalPath)
		{
			m_playingEvent = Singleton<AudioManager>.Instance.PlaySFX(AudioEvent);
			return;
		}

        if (!string.IsNullOrEmpty(EventPath))
        {
	        m_playingEvent = Singleton<AudioManager>.Instance.PlaySFX(EventPath + AudioEvent);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (StopOnExit && m_playingEvent != null)
        {
            m_playingEvent.Stop(false);
        }
    }
}
