// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Tile
{
    public int m_X;
    public int m_Y;
    public TileSet m_tileSet;
    public bool m_loaded;
    public bool m_isLoadable;
    public GameObject m_root;
    public void FlagLoading() { throw new System.NotImplementedException(); }
    public void AttachGameObject(GameObject root, string name) { throw new System.NotImplementedException(); }
    public void AttachMetaData(SceneMetaData metaData) { throw new System.NotImplementedException(); }
    public void OverrideTile(Tile owner) { throw new System.NotImplementedException(); }
    public void Shift(int direction) { throw new System.NotImplementedException(); }
    public GameObject GetRoot() { throw new System.NotImplementedException(); }
    public void Reset() { throw new System.NotImplementedException(); }
}
