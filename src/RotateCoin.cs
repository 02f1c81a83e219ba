using UnityEngine;

/// <summary>
/// This component holds only the reference; the alignment to SharedTransform happens elsewhere.
/// </summary>
public class RotateCoin : MonoBehaviour {


	// The transform that all other coins align to
	public Transform SharedTransform;

}
