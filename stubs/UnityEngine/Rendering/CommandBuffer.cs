// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace UnityEngine.Rendering
{
    public class CommandBuffer
    {
        public sealed class Command
        {
            public string Name;
            public Mesh Mesh;
        }
        public CommandBuffer() { }
        public List<Command> Commands { get; set; }
        public void Clear() { throw new System.NotImplementedException(); }
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material) { throw new System.NotImplementedException(); }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat) { throw new System.NotImplementedException(); }
    }
}
