// Stand-in for the Unity engine: RawImage.
namespace UnityEngine.UI;

public class RawImage : MaskableGraphic
{
    [SerializeField] private Texture m_texture;
    [SerializeField] private Rect m_uvRect = new Rect(0f, 0f, 1f, 1f);

    protected RawImage()
    {
    }

    public Texture texture
    {
        get { return m_texture; }
        set
        {
            m_texture = value;
            SetVerticesDirty();
        }
    }

    public Rect uvRect
    {
        get { return m_uvRect; }
        set
        {
            m_uvRect = value;
            SetVerticesDirty();
        }
    }

    /// <summary>
    /// This gives null when no texture is set, whereas Unity falls back to the material's texture
    /// or a white texture.
    /// </summary>
    public override Texture mainTexture => m_texture;
}
