// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class TileDef
{
    public Tile m_targetTile;
    public SceneMetaData m_scene;
    public GameObject m_parent;
    public List<ResourcesObject> m_groundPrefabs;
    public TileDef(SceneMetaData scene, Tile targetTile, GameObject parent) { }
    public void AddPrefab(ResourcesObject prefab) { throw new System.NotImplementedException(); }
}
