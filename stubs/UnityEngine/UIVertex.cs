// Stand-in for the Unity engine: UIVertex.
namespace UnityEngine;

public struct UIVertex
{
    public Vector3 position;
    public Vector3 normal;
    public Color32 color;
    public Vector2 uv0;
}
