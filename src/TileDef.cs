using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One queued tile load: the scene, the tile it fills, the group it goes under and its ground prefabs.
/// </summary>
public class TileDef
{
    public Tile m_targetTile;
    public SceneMetaData m_scene;
    public GameObject m_parent;
    public List<ResourcesObject> m_groundPrefabs = new List<ResourcesObject>();

    public TileDef(SceneMetaData scene, Tile targetTile, GameObject parent)
    {
        m_scene = scene;
        m_targetTile = targetTile;
        m_parent = parent;
    }

    public void AddPrefab(ResourcesObject prefab)
    {
        m_groundPrefabs.Add(prefab);
    }
}
