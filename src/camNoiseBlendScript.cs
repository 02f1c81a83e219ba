using UnityEngine;

public class camNoiseBlendScript : MonoBehaviour {

	public Animator animator;

	[Range(-1f, 1f)]
	public float blendTreeX;
	[Range(-1f, 1f)]
	public float blendTreeY;

	// Use this for initialization
	void Start () {

		animator = GetComponent<Animator>();
	
	}
	
	// Update is called once per frame
	void Update () {

		// Written every frame, so inspector edits drive the blend tree live; these parameter names
		// must match the Animator's.
		animator.SetFloat("CamNoiseAmountX", blendTreeX);
		animator.SetFloat("CamNoiseAmountY", blendTreeY);
	
	}
}
