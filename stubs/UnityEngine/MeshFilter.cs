// Stand-in for the Unity engine: MeshFilter (mesh gives this filter its own copy of the shared mesh, as Unity does).
namespace UnityEngine;

public sealed class MeshFilter : Component
{
    [SerializeField] private Mesh m_sharedMesh;
    [System.NonSerialized] private bool m_ownsMesh;

    public Mesh sharedMesh { get { return m_sharedMesh; } set { m_sharedMesh = value; m_ownsMesh = false; } }

    public Mesh mesh
    {
        get
        {
            if (!m_ownsMesh)
            {
                Mesh shared = m_sharedMesh;
                m_sharedMesh = shared != null ? (Mesh)shared.CloneAsset() : new Mesh();
                m_sharedMesh.name = (shared != null ? shared.name : "") + " Instance";
                m_ownsMesh = true;
            }
            return m_sharedMesh;
        }
        set { m_sharedMesh = value; m_ownsMesh = true; }
    }
}
