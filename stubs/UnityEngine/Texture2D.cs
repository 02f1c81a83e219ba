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

    public Color GetPixel(int x, int y)
    {
        x = Mathf.Clamp(x, 0, m_width - 1);
        y = Mathf.Clamp(y, 0, m_height - 1);
        return Pixels[y * m_width + x];
    }

    public void SetPixel(int x, int y, Color color)
    {
        if (x >= 0 && y >= 0 && x < m_width && y < m_height)
        {
            Pixels[y * m_width + x] = color;
        }
    }

    public void Apply() => appliedCount++;

    public void Apply(bool updateMipmaps) => appliedCount++;
}
