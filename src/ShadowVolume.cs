// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ShadowVolume : MonoBehaviour
{
    public List<Mesh> StaticShadowMeshes { get; set; }
    public void AddStaticMesh(Mesh mesh, Transform transform) { throw new System.NotImplementedException(); }
    public void GenerateShadowVolumes2(Light light) { throw new System.NotImplementedException(); }
}
