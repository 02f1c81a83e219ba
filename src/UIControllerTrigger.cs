/*
 * Forwards trigger and bool changes to the Animator on the object tagged "UIRoot", which Awake
 * looks up once; if none is found, every call quietly does nothing.
 */
using UnityEngine;

public class UIControllerTrigger : MonoBehaviour
{
	public Animator UIFlowAnimator
	{
		get;
		set;
	}
		
	private void Awake()
	{
		GameObject uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
		if (uiRoot != null)
		{
			UIFlowAnimator = uiRoot.GetComponent<Animator>();
		}
	}

	public void SetTrigger(string trigger)
	{
		if (UIFlowAnimator != null)
		{
			UIFlowAnimator.SetTrigger(trigger);

		}
	}

	public void SetBoolTrue(string name)
	{
		if (UIFlowAnimator != null)
		{
			UIFlowAnimator.SetBool(name, true);
		}
	}

	public void SetBoolFalse(string name)
	{
		if (UIFlowAnimator != null)
		{
			UIFlowAnimator.SetBool(name, false);
		}
	}


}
