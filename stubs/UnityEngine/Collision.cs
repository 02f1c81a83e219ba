// Stand-in for the Unity engine: Collision, made by the host for EngineHost.SendCollision.
namespace UnityEngine;

public class Collision
{
    public Collision()
    {
    }

    public Collision(Collider collider, Vector3 relativeVelocity)
    {
        this.collider = collider;
        this.relativeVelocity = relativeVelocity;
    }

    public Collider collider { get; }
    public Vector3 relativeVelocity { get; }
    public GameObject gameObject => collider != null ? collider.gameObject : null;
    public Transform transform => collider != null ? collider.transform : null;
}
