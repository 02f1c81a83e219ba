// Stand-in for the Unity engine: Mesh, keeping its arrays.
namespace UnityEngine;

public sealed class Mesh : Object
{
    private Vector3[] m_vertices = new Vector3[0];
    private int[] m_triangles = new int[0];

    public Mesh()
    {
    }

    public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); } }
    /// <summary>
    /// Unlike Unity, setting triangles here neither recalculates bounds nor checks indices.
    /// </summary>
    public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])(value ?? new int[0]).Clone(); } }
    public int vertexCount => m_vertices.Length;

    public Bounds bounds { get; set; }

    public void Clear()
    {
        m_vertices = new Vector3[0];
        m_triangles = new int[0];
    }
}
