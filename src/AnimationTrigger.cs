using UnityEngine;

//Allows us to trigger an animation from within unity without scripting
[RequireComponent(typeof(Animation))]
public class AnimationTrigger : MonoBehaviour
{
	/// <summary>
	/// Plays the default clip of the required Animation component.
	/// </summary>
	public void PlayAnimation()
	{
		GetComponent<Animation>().Play();
	}
}
