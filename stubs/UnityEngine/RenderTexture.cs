// Stand-in for the Unity engine: RenderTexture.
namespace UnityEngine;

public class RenderTexture : Texture
{
    public RenderTexture(int width, int height, int depth)
    {
        m_width = width;
        m_height = height;
        this.depth = depth;
    }

    public int depth { get; set; }
}
