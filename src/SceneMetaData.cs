using UnityEngine;

/// <summary>
/// A tile scene of a set: the scene to load, how many rows it spans and where in the set it goes.
/// </summary>
public class SceneMetaData : ScriptableObject
{
    public string ScenePath { get; set; }
    public int Length { get; set; }
    public TileManager.TileType Type { get; set; }
}
