using UnityEngine;

/// <summary>
/// The scene's graphics settings object, referenced by Game.
/// </summary>
public class GraphicsManager : MonoBehaviour
{
}
