/*
 * Shears a UI graphic horizontally by moving one edge of each quad m_slant units along x in its
 * vertex stream; m_slantFromBottom chooses whether the bottom or the top edge moves.
 */
using UnityEngine;
using UnityEngine.Scripting;
using System.Collections.Generic;
using UnityEngine.UI;


[AddComponentMenu("UI/Effects/Slant")]
public class UISlant : BaseMeshEffect
{
    [SerializeField]
    bool m_slantFromBottom = false;

    [SerializeField]
    float m_slant = 3.0f;

    public UISlant()
    {

    }

    public float GetSlant()
    {
        return m_slant;
    }

    public void SetSlant(float new_slant, bool from_bottom)
    {
        m_slant = new_slant;
        m_slantFromBottom = from_bottom;

        OnEnable();             // force recalculation in case we are disabled
    }

    public void SetSlant(float new_slant)
    {
        m_slant = new_slant;

        OnEnable();             // force recalculation in case we are disabled
    }


    public override void ModifyMesh(VertexHelper vertexHelper)
    {
        if (!IsActive())
        {
            return;
        }


        List<UIVertex> vertices = new List<UIVertex>(4);
        vertexHelper.GetUIVertexStream(vertices);

        // The stream holds six vertices per quad, as two triangles. For a standard quad, indices
        // 1–3 are top-edge corners and 0, 4, 5 are bottom-edge corners, with one corner listed
        // twice so that each copy is shifted.
        for (int i = 0; i < vertices.Count; i += 6)
        {
            int i1 = i + (m_slantFromBottom ? 0 : 1);
            int i2 = i + (m_slantFromBottom ? 4 : 2);
            int i3 = i + (m_slantFromBottom ? 5 : 3);

            // UIVertex is a struct, so each vertex is copied, changed and stored back.
            UIVertex uiVertex1 = vertices[i1];
            uiVertex1.position.x += m_slant;
            vertices[i1] = uiVertex1;
            UIVertex uiVertex2 = vertices[i2];
            uiVertex2.position.x += m_slant;
            vertices[i2] = uiVertex2;
            UIVertex uiVertex3 = vertices[i3];
            uiVertex3.position.x += m_slant;
            vertices[i3] = uiVertex3;

        }
        

        vertexHelper.Clear();
        vertexHelper.AddUIVertexTriangleStream(vertices);


    }
}
