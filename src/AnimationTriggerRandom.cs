using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationTriggerRandom : MonoBehaviour
{
	//Has to be public so it doesn't have to be copied in inspector after script reload
  public string[] animations;
      
  /// <summary>
  /// Picks one name uniformly; the array must be non-empty or indexing throws.
  /// </summary>
  public void PlayAnimation()
  {
    GetComponent<Animation>().Play( animations[Random.Range(0,animations.Length)] );
  }
}
