// Stand-in for the Unity engine: MaskableGraphic.
namespace UnityEngine.UI;

public abstract class MaskableGraphic : Graphic
{
    [SerializeField] private bool m_maskable = true;

    protected MaskableGraphic()
    {
    }

    public bool maskable { get { return m_maskable; } set { m_maskable = value; } }
}
