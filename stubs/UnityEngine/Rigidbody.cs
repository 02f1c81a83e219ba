// Stand-in for the Unity engine: Rigidbody (no physics; EngineHost.SendCollision delivers its colliders' messages to its object too).
namespace UnityEngine;

public class Rigidbody : Component
{
}
