// Stand-in for the Unity engine: Image.
namespace UnityEngine.UI;

public class Image : MaskableGraphic
{
    public enum Type
    {
        Simple = 0,
        Sliced = 1,
        Tiled = 2,
        Filled = 3,
    }

    [SerializeField] private Sprite m_sprite;
    [System.NonSerialized] private Sprite m_overrideSprite;
    [SerializeField] private Type m_type = Type.Simple;
    [SerializeField] private float m_fillAmount = 1f;
    [SerializeField] private bool m_preserveAspect;

    protected Image()
    {
    }

    public Sprite sprite
    {
        get { return m_sprite; }
        set
        {
            m_sprite = value;
            SetAllDirty();
        }
    }

    public Sprite overrideSprite
    {
        get { return m_overrideSprite != null ? m_overrideSprite : m_sprite; }
        set
        {
            m_overrideSprite = value;
            SetAllDirty();
        }
    }

    /// <summary>
    /// Changing the type does not mark the vertices dirty here, while Unity does.
    /// </summary>
    public Type type { get { return m_type; } set { m_type = value; } }

    public float fillAmount
    {
        get { return m_fillAmount; }
        set
        {
            m_fillAmount = Mathf.Clamp01(value);
            SetVerticesDirty();
        }
    }

    public bool preserveAspect { get { return m_preserveAspect; } set { m_preserveAspect = value; } }
    /// <summary>
    /// Without a sprite this gives null, while Unity falls back to the material's texture or a
    /// white one.
    /// </summary>
    public override Texture mainTexture => overrideSprite != null ? overrideSprite.texture : null;
}
