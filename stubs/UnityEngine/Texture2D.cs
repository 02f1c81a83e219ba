// Stand-in for the Unity engine: Texture2D (pixels are kept in memory; loaded images are blank placeholders of the file's size).
namespace UnityEngine;

public sealed class Texture2D : Texture
{
    private Color[] m_pixels;

    public Texture2D(int width, int height)
        : this(width, height, TextureFormat.RGBA32, true, false)
    {
    }

    public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        : this(width, height, textureFormat, mipChain, false)
    {
    }

    /// <summary>
    /// The stub ignores mipChain and linear, which Unity uses for mip levels and color space.
    /// </summary>
    public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
    {
        m_width = width;
        m_height = height;
        format = textureFormat;
    }

    public TextureFormat format { get; private set; }

    public int appliedCount { get; private set; }

    private Color[] Pixels => m_pixels ?? (m_pixels = new Color[m_width * m_height]);

    public Color[] GetPixels() => (Color[])Pixels.Clone();

    public void SetPixels(Color[] colors)
    {
        Color[] pixels = Pixels;
        System.Array.Copy(colors, pixels, System.Math.Min(colors.Length, pixels.Length));
    }

    /// <summary>
    /// This only counts calls, while Unity uploads the changed pixels to the GPU.
    /// </summary>
    public void Apply() => appliedCount++;
}
