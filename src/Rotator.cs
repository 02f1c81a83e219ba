using UnityEngine;

public class Rotator : MonoBehaviour {

    /// <summary>
    /// The amount in degrees on each axis that 
    /// the object will rotate by per second.
    /// </summary>
    [SerializeField]
    Vector3 m_rotationPerSecond = Vector3.zero;

    /// <summary>
    /// Gets or sets the amount in degrees on each axis that 
    /// the object will rotate by per second.
    /// </summary>
    public Vector3 RotationPerSecond
    {
        get
        {
            return this.m_rotationPerSecond;
        }

        set
        {
            this.m_rotationPerSecond = value;
        }
    }

    /// <summary>
    /// Rotates the object.
    /// </summary>
	private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the rate stays per second.
        // For example, (0,90,0) with a 0.02 second step turns 1.8 degrees per step, a quarter turn
        // each second.
        this.transform.Rotate(this.m_rotationPerSecond * Time.deltaTime);
	}
}
