using UnityEngine;

/// <summary>
/// Keeps this object at its target's position.
/// </summary>
public class FollowTarget : MonoBehaviour
{
    public Transform Target { get; set; }

    void LateUpdate()
    {
        if (Target != null)
        {
            transform.position = Target.position;
        }
    }
}
