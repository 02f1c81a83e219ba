/*
 * Exposes two inspector-set UnityEvents through public parameterless methods, so events on an
 * Animation clip can call them by name; each method skips an event that is null.
 */
using UnityEngine;
using UnityEngine.Events;

//callable from animation events....
[RequireComponent(typeof(Animation))]
public class AnimationEvent : MonoBehaviour {

	[SerializeField]
	private UnityEvent m_animationEvent;

	[SerializeField]
	private UnityEvent m_animationEventTwo;

	public void InvokeAnimationEvent()
	{
		if(m_animationEvent != null)
		{
			m_animationEvent.Invoke();
		}
	}

	public void InvokeAnimationEventTwo()
	{
		if(m_animationEventTwo != null)
		{
			m_animationEventTwo.Invoke();
		}
	}
}
