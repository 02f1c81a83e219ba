using UnityEngine;

/// <summary>
/// Holds the world's lights; Game moves it under the level, and LightingSelector sets the lighting it shows.
/// </summary>
public class WorldLighting : MonoBehaviour
{
}
