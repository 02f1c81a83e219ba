/*
 * Inspector- or animation-callable methods that forward to the noisy camera-shake event, with a
 * fixed first argument of 1 and the given intensity, or to the garage currency flash effects.
 */
using UnityEngine;

public class GameEventTrigger : MonoBehaviour 
{

	public void _Camera_Shake(float intensity)
	{
		GameEventManager.Instance.CameraShakeNoisy (1.0f, intensity);
	}

	public void _PlayCoinFlash()
	{
		UIController.Instance.HUD.GarageCurrencyDisplay.PlayCoinFlash();
	}
	
	public void _PlayShardFlash()
	{
		UIController.Instance.HUD.GarageCurrencyDisplay.PlayShardFlash();
	}

}
