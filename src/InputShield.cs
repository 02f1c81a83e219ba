/*
 * A single scene object that blocks input while its GameObject is active.
 */
using UnityEngine;

public class InputShield : MonoBehaviour
{
	/// <summary>
	/// A reference to the current instance of the InputShield
	/// </summary>
	protected static InputShield s_instance;

	public static InputShield Instance
	{
		get
		{
			// The instance is found lazily on first use. If the scene has none, an error is logged
			// and null is returned.
			if (s_instance == null)
			{
				s_instance = FindObjectOfType(typeof(InputShield)) as InputShield;
				
				if (s_instance == null)
				{
					Debug.LogError("An instance of " + typeof(InputShield) + 
					               " is needed in the scene, but there is none.");
				}
			}
			
			return s_instance;
		}
	}

	public bool IsEnabled
	{
		get { return this.gameObject.activeInHierarchy; }
	}

	#region Monobehavior
	void Awake()
	{
		if (s_instance == null)
		{
			s_instance = this;
		}

		// The shield always starts inactive, whichever object claimed the instance.
		Disable();
	}
	#endregion

	public void Enable()
	{
		this.gameObject.SetActive(true);
	}

	public void Disable()
	{
		this.gameObject.SetActive(false);
	}
}
