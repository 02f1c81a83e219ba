// Stand-in for the Unity engine: Camera (nothing is drawn; its settings and command buffers are kept).
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine;

public sealed class Camera : Behaviour
{
    internal static Camera s_current;

    [System.NonSerialized] private List<KeyValuePair<CameraEvent, CommandBuffer>> m_commandBuffers = new List<KeyValuePair<CameraEvent, CommandBuffer>>();

    public static Camera main
    {
        get
        {
            foreach (GameObject go in World.Objects)
            {
                if (go.CompareTag("MainCamera") && go.activeInHierarchy)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
            }
            return null;
        }
    }

    public static Camera current => s_current;

    /// <summary>
    /// Only stored here; Unity renders the requested depth textures.
    /// </summary>
    public DepthTextureMode depthTextureMode { get; set; }

    public int commandBufferCount => m_commandBuffers.Count;
    /// <summary>
    /// Buffers are only listed in this stub and never run, whereas Unity executes them at the
    /// camera event.
    /// </summary>
    public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) => m_commandBuffers.Add(new KeyValuePair<CameraEvent, CommandBuffer>(evt, buffer));
    public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) => m_commandBuffers.RemoveAll(entry => entry.Key == evt && entry.Value == buffer);
    public void RemoveAllCommandBuffers() => m_commandBuffers.Clear();

    public CommandBuffer[] GetCommandBuffers(CameraEvent evt)
    {
        List<CommandBuffer> found = new List<CommandBuffer>();
        foreach (KeyValuePair<CameraEvent, CommandBuffer> entry in m_commandBuffers)
        {
            if (entry.Key == evt)
            {
                found.Add(entry.Value);
            }
        }
        return found.ToArray();
    }
}
