// Stand-in for the Unity engine: Graphic; nothing is drawn, the mesh it would draw is built on request (Vertices).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public abstract class Graphic : UIBehaviour
{
    private static Material s_defaultGraphicMaterial;

    [SerializeField] private Material m_material;
    [SerializeField] private Color m_color = Color.white;
    [SerializeField] private bool m_raycastTarget = true;
    [System.NonSerialized] private bool m_verticesDirty = true;
    [System.NonSerialized] private List<UIVertex> m_vertices = new List<UIVertex>();

    protected Graphic()
    {
    }

    public static Material defaultGraphicMaterial => s_defaultGraphicMaterial ?? (s_defaultGraphicMaterial = new Material(Shader.Find("UI/Default")));
    public virtual Material defaultMaterial => defaultGraphicMaterial;

    public virtual Color color
    {
        get { return m_color; }
        set
        {
            if (m_color != value)
            {
                m_color = value;
                SetVerticesDirty();
            }
        }
    }

    public virtual Material material
    {
        get { return m_material != null ? m_material : defaultMaterial; }
        set
        {
            m_material = value;
            SetMaterialDirty();
        }
    }

    /// <summary>
    /// The material is returned as it is, while Unity first passes it through the object's
    /// IMaterialModifier components.
    /// </summary>
    public virtual Material materialForRendering => material;
    /// <summary>
    /// This is null here, while Unity's Graphic returns a white texture.
    /// </summary>
    public virtual Texture mainTexture => null;
    public bool raycastTarget { get { return m_raycastTarget; } set { m_raycastTarget = value; } }
    public RectTransform rectTransform => transform as RectTransform;

    public List<UIVertex> Vertices
    {
        get
        {
            if (m_verticesDirty)
            {
                m_verticesDirty = false;
                VertexHelper helper = new VertexHelper();
                OnPopulateMesh(helper);
                foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
                {
                    effect.ModifyMesh(helper);
                }
                helper.GetUIVertexStream(m_vertices);
            }
            return m_vertices;
        }
    }

    public virtual void SetAllDirty()
    {
        SetLayoutDirty();
        SetVerticesDirty();
        SetMaterialDirty();
    }

    public virtual void SetVerticesDirty() => m_verticesDirty = true;

    /// <summary>
    /// This does nothing here, while Unity queues the graphic for a material rebuild on its canvas.
    /// </summary>
    public virtual void SetMaterialDirty()
    {
    }

    /// <summary>
    /// This does nothing here, while Unity marks the layout for rebuild.
    /// </summary>
    public virtual void SetLayoutDirty()
    {
    }

    /// <summary>
    /// The rect is returned plain, while Unity snaps it to pixels on pixel-perfect canvases.
    /// </summary>
    public Rect GetPixelAdjustedRect() => rectTransform != null ? rectTransform.rect : Rect.zero;

    protected virtual void OnPopulateMesh(VertexHelper vh)
    {
        Rect r = GetPixelAdjustedRect();
        Color32 color32 = color;
        vh.Clear();
        vh.AddVert(new Vector3(r.xMin, r.yMin), color32, new Vector2(0f, 0f));
        vh.AddVert(new Vector3(r.xMin, r.yMax), color32, new Vector2(0f, 1f));
        vh.AddVert(new Vector3(r.xMax, r.yMax), color32, new Vector2(1f, 1f));
        vh.AddVert(new Vector3(r.xMax, r.yMin), color32, new Vector2(1f, 0f));
        vh.AddTriangle(0, 1, 2);
        vh.AddTriangle(2, 3, 0);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        SetAllDirty();
    }
}
