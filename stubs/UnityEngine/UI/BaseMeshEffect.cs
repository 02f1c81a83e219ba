// Stand-in for the Unity engine: BaseMeshEffect (its graphic runs ModifyMesh when its mesh is rebuilt).
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

[ExecuteInEditMode]
public abstract class BaseMeshEffect : UIBehaviour
{
    [System.NonSerialized] private Graphic m_graphic;

    protected BaseMeshEffect()
    {
    }

    protected Graphic graphic
    {
        get
        {
            if (m_graphic == null)
            {
                m_graphic = GetComponent<Graphic>();
            }
            return m_graphic;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (graphic != null)
        {
            graphic.SetVerticesDirty();
        }
    }

    protected override void OnDisable()
    {
        if (graphic != null)
        {
            graphic.SetVerticesDirty();
        }
        base.OnDisable();
    }

    public abstract void ModifyMesh(VertexHelper vh);
}
