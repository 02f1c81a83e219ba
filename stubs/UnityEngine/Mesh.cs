// Stand-in for the Unity engine: Mesh, keeping its arrays.
namespace UnityEngine;

public sealed class Mesh : Object
{
    private Vector3[] m_vertices = new Vector3[0];
    private Vector3[] m_normals = new Vector3[0];
    private Vector2[] m_uv = new Vector2[0];
    private int[] m_triangles = new int[0];

    public Mesh()
    {
    }

    public Vector3[] vertices
    {
        get { return (Vector3[])m_vertices.Clone(); }
        set { m_vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); }
    }

    public Vector3[] normals
    {
        get { return (Vector3[])m_normals.Clone(); }
        set { m_normals = (Vector3[])(value ?? new Vector3[0]).Clone(); }
    }

    public Vector2[] uv
    {
        get { return (Vector2[])m_uv.Clone(); }
        set { m_uv = (Vector2[])(value ?? new Vector2[0]).Clone(); }
    }

    public int[] triangles
    {
        get { return (int[])m_triangles.Clone(); }
        set { m_triangles = (int[])(value ?? new int[0]).Clone(); }
    }

    public int vertexCount => m_vertices.Length;

    public Bounds bounds { get; set; }

    public void Clear()
    {
        m_vertices = new Vector3[0];
        m_normals = new Vector3[0];
        m_uv = new Vector2[0];
        m_triangles = new int[0];
        bounds = new Bounds();
    }

    public void RecalculateBounds()
    {
        if (m_vertices.Length == 0)
        {
            bounds = new Bounds();
            return;
        }
        Bounds b = new Bounds(m_vertices[0], Vector3.zero);
        foreach (Vector3 vertex in m_vertices)
        {
            b.Encapsulate(vertex);
        }
        bounds = b;
    }

    internal override Object CloneAsset()
    {
        Mesh copy = new Mesh();
        copy.m_vertices = m_vertices;
        copy.m_normals = m_normals;
        copy.m_uv = m_uv;
        copy.m_triangles = m_triangles;
        copy.bounds = bounds;
        return copy;
    }
}
