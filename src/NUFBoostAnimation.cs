using UnityEngine;

/// <summary>
/// Animation events call these. They set the perspective lines to 1x or 10x playback speed.
/// </summary>
public class NUFBoostAnimation : MonoBehaviour {
	public Animator perspectiveLines;
	
	//called in animation
	private void NormalSpeed ()
	{
		perspectiveLines.speed = 1.0f;

	}
	
	//called in animation
	private void BoostSpeed ()
	{
		perspectiveLines.speed = 10.0f;
	}
}
