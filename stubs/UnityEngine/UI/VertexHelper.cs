// Stand-in for the Unity engine: VertexHelper, a vertex list and a triangle index list.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI;

public class VertexHelper : IDisposable
{
    private readonly List<UIVertex> m_vertices = new List<UIVertex>();
    private readonly List<int> m_indices = new List<int>();

    public VertexHelper()
    {
    }

    public int currentVertCount => m_vertices.Count;
    public int currentIndexCount => m_indices.Count;

    public void Clear()
    {
        m_vertices.Clear();
        m_indices.Clear();
    }

    public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = m_vertices[i];
    public void SetUIVertex(UIVertex vertex, int i) => m_vertices[i] = vertex;

    public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
    {
        m_vertices.Add(new UIVertex { position = position, color = color, uv0 = uv0, normal = Vector3.back });
    }

    public void AddVert(UIVertex v) => m_vertices.Add(v);

    public void AddTriangle(int idx0, int idx1, int idx2)
    {
        m_indices.Add(idx0);
        m_indices.Add(idx1);
        m_indices.Add(idx2);
    }

    public void AddUIVertexQuad(UIVertex[] verts)
    {
        int start = m_vertices.Count;
        for (int i = 0; i < 4; i++)
        {
            AddVert(verts[i]);
        }
        AddTriangle(start, start + 1, start + 2);
        AddTriangle(start + 2, start + 3, start);
    }

    public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
    {
        if (verts != null)
        {
            m_vertices.AddRange(verts);
        }
        if (indices != null)
        {
            m_indices.AddRange(indices);
        }
    }

    public void AddUIVertexTriangleStream(List<UIVertex> verts)
    {
        if (verts == null)
        {
            return;
        }
        Clear();
        for (int i = 0; i < verts.Count; i++)
        {
            m_vertices.Add(verts[i]);
            m_indices.Add(i);
        }
    }

    public void GetUIVertexStream(List<UIVertex> stream)
    {
        stream.Clear();
        foreach (int index in m_indices)
        {
            stream.Add(m_vertices[index]);
        }
    }

    /// <summary>
    /// The body is empty, so the lists keep their contents, whereas Unity releases its lists on
    /// Dispose and the helper then reads as empty.
    /// </summary>
    public void Dispose()
    {
    }
}
