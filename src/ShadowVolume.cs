using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stencil shadow volumes of one object, as meshes in its local space. Tiles ship them baked; otherwise
/// GenerateShadowVolumes2 extrudes the added static meshes away from the light.
/// </summary>
public class ShadowVolume : MonoBehaviour
{
    [SerializeField]
    private float m_extrusion = 100f;

    [SerializeField]
    private List<Mesh> m_staticShadowMeshes = new List<Mesh>();

    private List<Mesh> m_sourceMeshes = new List<Mesh>();
    private List<Matrix4x4> m_sourceToLocal = new List<Matrix4x4>();

    public List<Mesh> StaticShadowMeshes
    {
        get { return m_staticShadowMeshes; }
    }

    public void AddStaticMesh(Mesh mesh, Transform meshTransform)
    {
        m_sourceMeshes.Add(mesh);
        m_sourceToLocal.Add(transform.localToWorldMatrix.inverse * meshTransform.localToWorldMatrix);
    }

    /// <summary>
    /// Builds a closed volume for each added mesh: the mesh as the front cap, a copy pushed along the light as
    /// the back cap, and a quad joining each triangle edge to its pushed copy.
    /// </summary>
    public void GenerateShadowVolumes2(Light light)
    {
        if (light == null)
        {
            return;
        }

        Vector3 worldDirection = light.transform.rotation * new Vector3(0f, 0f, 1f);
        Vector3 offset = transform.localToWorldMatrix.inverse.MultiplyVector(worldDirection) * m_extrusion;

        for (int m = 0; m < m_sourceMeshes.Count; m++)
        {
            Vector3[] source = m_sourceMeshes[m].vertices;
            int[] triangles = m_sourceMeshes[m].triangles;
            int count = source.Length;

            Vector3[] vertices = new Vector3[count * 2];
            for (int i = 0; i < count; i++)
            {
                vertices[i] = m_sourceToLocal[m].MultiplyPoint3x4(source[i]);
                vertices[i + count] = vertices[i] + offset;
            }

            List<int> volume = new List<int>(triangles.Length * 8);
            for (int t = 0; t < triangles.Length; t += 3)
            {
                int a = triangles[t], b = triangles[t + 1], c = triangles[t + 2];
                volume.AddRange(new int[] { a, b, c, c + count, b + count, a + count });
                AddSide(volume, a, b, count);
                AddSide(volume, b, c, count);
                AddSide(volume, c, a, count);
            }

            Mesh mesh = new Mesh();
            mesh.name = m_sourceMeshes[m].name + " Shadow Volume";
            mesh.vertices = vertices;
            mesh.triangles = volume.ToArray();
            m_staticShadowMeshes.Add(mesh);
        }

        m_sourceMeshes.Clear();
        m_sourceToLocal.Clear();
    }

    private static void AddSide(List<int> volume, int from, int to, int count)
    {
        volume.AddRange(new int[] { from, from + count, to, to, from + count, to + count });
    }
}
