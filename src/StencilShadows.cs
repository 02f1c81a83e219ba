/*
 * Renders stencil shadow volumes for the scene through one camera command buffer. At start it
 * gathers ShadowVolume components, either one built from this object's child meshes in test mode
 * or every one found in the scene, and asks each to generate its volumes from the chosen light.
 * When ActivatePending fires, that list is replaced with the volumes on the loaded tiles of the
 * given TileSet. Every Update rebuilds the buffer: it draws each volume mesh with the stencil
 * material, then applies the full-screen shadow material, and attaches the buffer after forward
 * opaque rendering.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
 
public class StencilShadows : MonoBehaviour
{
    public Material stencilFrontBack;
    public Material shadowFullScreenPass;
    public Light m_directionalLight;
    
    public LayerMask m_shadowLayer;
    public bool testShadowVolumes;
    public float m_distance;
    /// <summary>
    /// Reused every frame and cleared before it is refilled, so it holds only the current frame's
    /// draws.
    /// </summary>
    private CommandBuffer m_shadowVolumeCmd;
    private Mesh quadMesh;

    /// <summary>
    /// Read by Update, and cleared and refilled by OnActivatePending.
    /// </summary>
    private List<ShadowVolume> m_shadowVolumes = new List<ShadowVolume>();
 
    // Use this for initialization
    void Start()
    {
        // Matched by the unsubscribe in OnDestroy.
        GameEventManager.Instance.ActivatePending += OnActivatePending;
        
        m_shadowVolumeCmd = new CommandBuffer();
        CreateQuadMesh();
        
        {
            // If no light is assigned, FindObjectOfType picks whichever Light it finds first, not
            // necessarily a directional one.
            if (!m_directionalLight)
                m_directionalLight = FindObjectOfType<Light>();
        }
        if (testShadowVolumes)
        {
            // This added component is removed again in OnDestroy.
            ShadowVolume script = gameObject.AddComponent<ShadowVolume>();
            foreach (var meshFilter in GetComponentsInChildren<MeshFilter>())
            {
                script.AddStaticMesh(meshFilter.mesh, meshFilter.gameObject.transform);
            }

            script.GenerateShadowVolumes2(m_directionalLight);
            m_shadowVolumes.Add(script);
        }
        else
        {
            ShadowVolume[] shadowVolumes = FindObjectsOfType(typeof(ShadowVolume)) as ShadowVolume[];
            foreach (var shadowVolume in shadowVolumes)
            {
                shadowVolume.GenerateShadowVolumes2(m_directionalLight);
                m_shadowVolumes.Add(shadowVolume);
            }
        }
    }

    public void OnDestroy()
    {
        GameEventManager.Instance.ActivatePending -= OnActivatePending;
        
        if (testShadowVolumes)
            Destroy(GetComponent<ShadowVolume>());
    }
    //OnWillRender is MonoBehavior Event
    public void OnWillRenderObject()
    {
    }    

    protected void CreateQuadMesh()
    {
        // Builds the quad only once and then keeps reusing it.
        if (quadMesh == null)
        {
            Vector3[] vs = new Vector3[4];
            // The corners span -1 to 1 in x and y, and the index list below forms the triangles
            // (0,1,2) and (2,1,3), which share the 1–2 diagonal.
            vs[0] = new Vector3(-1, 1, 0);
            vs[1] = new Vector3(1, 1, 0);
            vs[2] = new Vector3(-1, -1, 0);
            vs[3] = new Vector3(1, -1, 0);
            int[] ids = new int[6];
            ids[0] = 0;
            ids[1] = 1;
            ids[2] = 2;
            ids[3] = 2;
            ids[4] = 1;
            ids[5] = 3;
 
            Mesh m = new Mesh();
            m.name = "Quad Mesh";
            m.vertices = vs;
            m.triangles = ids;
            // The huge bounds keep bounds-based culling from dropping the quad.
            m.bounds = new Bounds(Vector3.zero, Vector3.one * float.MaxValue);
            quadMesh = m;
        }
    }

    private void Update()
    {
        if (m_directionalLight == null || m_shadowVolumeCmd == null)
            return;

        // Falls back to Camera.main when no camera is current, and the method stops if neither
        // camera exists.
        Camera cam = Camera.current;
        if (!cam)
            cam = Camera.main;
        if (!cam)
            return;

        if (m_shadowVolumes.Count == 0)
        {
            return;
        }
        
        //Generate Command Buffers for rendering/applying each volume
        //Fill Stencil Buffer
        m_shadowVolumeCmd.Clear();
        {
            foreach (var shadows in m_shadowVolumes)
            {
                foreach (var mesh in shadows.StaticShadowMeshes)
                {
                    // Each mesh is drawn with its owning object's transform.
                    m_shadowVolumeCmd.DrawMesh(mesh, shadows.gameObject.transform.localToWorldMatrix, stencilFrontBack);
                }
            }
        }
 
        //Apply Volume, and reset stencil
        RenderTargetIdentifier cameraRT = new RenderTargetIdentifier(BuiltinRenderTextureType.CurrentActive);
        {
            m_shadowVolumeCmd.DrawMesh(quadMesh, Matrix4x4.identity, shadowFullScreenPass);
            m_shadowVolumeCmd.Blit(cameraRT, cameraRT, shadowFullScreenPass);
        }
        // Removing every buffer on the camera, this one included, before adding it keeps it from
        // being attached twice, but it also drops any other buffers on that camera.
        cam.RemoveAllCommandBuffers();
        cam.AddCommandBuffer(CameraEvent.AfterForwardOpaque, m_shadowVolumeCmd);
    }

    private void OnActivatePending(TileSet set)
    {
        // This also drops the volumes gathered in Start.
        m_shadowVolumes.Clear();
        
        for (int x = 0; x < set.Width; x++)
        {
            for (int z = 0; z < set.Length; z++)
            {
                Tile tile = set.GetTile(x, z);

                // Tiles that are not loaded add no volumes.
                if (!tile.m_loaded)
                    continue;
                
                GenerateShadowVolumeFromTile(tile, x, z);
            }
        }
    }

    /// <summary>
    /// Tiles with no root object or no ShadowVolume on that root are skipped.
    /// </summary>
    private void GenerateShadowVolumeFromTile(Tile tile, int tileX, int tileZ)
    {
        GameObject root = tile.m_root;

        if (root == null)
        {
            return;
        }
        
        ShadowVolume shadowVolume = root.GetComponent<ShadowVolume>();

        if (shadowVolume == null)
        {
            return;
        }
        
        shadowVolume.GenerateShadowVolumes2(m_directionalLight);
        m_shadowVolumes.Add(shadowVolume);
    }
}
