// Stand-in for the Unity engine: Collider (no physics; EngineHost.SendTrigger and SendCollision deliver its messages).
namespace UnityEngine;

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
    public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
}
