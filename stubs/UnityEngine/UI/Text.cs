// Stand-in for the Unity engine: Text (the string is kept, no glyphs are laid out).
namespace UnityEngine.UI;

public class Text : MaskableGraphic
{
    [SerializeField] private string m_text = "";
    [SerializeField] private int m_fontSize = 14;
    [SerializeField] private TextAnchor m_alignment = TextAnchor.UpperLeft;

    protected Text()
    {
    }

    public virtual string text
    {
        get { return m_text; }
        set
        {
            string newText = value ?? "";
            if (m_text != newText)
            {
                m_text = newText;
                SetVerticesDirty();
            }
        }
    }

    public int fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
    public TextAnchor alignment { get { return m_alignment; } set { m_alignment = value; } }
}
