// Stand-in for the Unity engine: BuiltinRenderTextureType.
namespace UnityEngine.Rendering;

public enum BuiltinRenderTextureType
{
    None = 0,
    CurrentActive = 1,
    CameraTarget = 2,
    Depth = 3,
    DepthNormals = 4,
}
