// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main { get; set; }
        public static Camera current { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public void RemoveAllCommandBuffers() { throw new System.NotImplementedException(); }
        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) { throw new System.NotImplementedException(); }
        public CommandBuffer[] GetCommandBuffers(CameraEvent evt) { throw new System.NotImplementedException(); }
    }
}
