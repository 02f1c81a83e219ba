/*
 * Drives a shared pair of forward and back buttons. Each screen can give them a single click
 * target, and both are locked briefly after any change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MelriLor.Core;

public class NavigationButtons : MonoBehaviour 
{
	[SerializeField]
	private Button m_forward;
	[SerializeField]
	private Button m_backward;
	/// <summary>
	/// Seconds that both buttons stay locked after a target change.
	/// </summary>
	[SerializeField]
	private float m_buttonDelay = 0.25f;

	private Animator m_forwardAnimator;
	private Animator m_backwardAnimator;

	private float m_delayTimer;

	public Button ForwardButton
	{
		get { return m_forward; }
	}
	
	public Button BackwardButton
	{
		get { return m_backward; }
	}

	void Awake()
	{
		// The Animator sits on each button's parent, and its On flag shows or hides that button.
		m_forwardAnimator = m_forward.transform.parent.GetComponent<Animator>();
		m_backwardAnimator = m_backward.transform.parent.GetComponent<Animator>();
	}

	public void SetNextButtonTarget(UnityAction action)
	{
		m_delayTimer = m_buttonDelay;
		// Old listeners are removed, so the forward button has at most one screen action. A null
		// action hides the button.
		m_forward.onClick.RemoveAllListeners();

		if(action != null) {
			m_forwardAnimator.SetBool("On", true);
			m_forward.onClick.AddListener(action);
		} else {
			m_forwardAnimator.SetBool("On", false);
		}

		// The delay is reset by either setter and locks both buttons together. A delay of zero or
		// less leaves them usable at once.
		m_forward.interactable = m_delayTimer <= 0.0f;
		m_backward.interactable = m_delayTimer <= 0.0f;
	}

	public void SetBackButtonTarget(UnityAction action)
	{
		m_delayTimer = m_buttonDelay;
		m_backward.onClick.RemoveAllListeners();

		if(action != null) {
			m_backwardAnimator.SetBool("On", true);
			m_backward.onClick.AddListener(action);
		} else {
			m_backwardAnimator.SetBool("On", false);
		}

		m_forward.interactable = m_delayTimer <= 0.0f;
		m_backward.interactable = m_delayTimer <= 0.0f;
	}

	void Update()
	{
		// The forward button's interactable flag acts as the countdown flag for both buttons. A
		// 0.25 s delay at 60 fps unlocks them after about 15 frames.
		if(!m_forward.interactable) {
			m_delayTimer -= Time.deltaTime;
			m_forward.interactable = m_delayTimer <= 0.0f;
			m_backward.interactable = m_delayTimer <= 0.0f;
		}
	}

	public void _OnButtonClick_PlayBackwardSFX()
	{
		Singleton<AudioManager>.Instance.PlayManagedSFX("SFX/UI/BackButton", false);
		Singleton<AudioManager>.Instance.PlayManagedSFX("SFX/UI/ScreenChange", false);
	}

	public void _OnButtonClick_PlayForwardSFX()
	{
		Singleton<AudioManager>.Instance.PlayManagedSFX("SFX/UI/Button", false);
		Singleton<AudioManager>.Instance.PlayManagedSFX("SFX/UI/ScreenChange", false);
	}
}
