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
    public static class Resources
    {
        public static Object Load(string path) { throw new System.NotImplementedException(); }
        public static T Load<T>(string path) where T : Object { throw new System.NotImplementedException(); }
        public static ResourceRequest LoadAsync(string path) { throw new System.NotImplementedException(); }
        public static AsyncOperation UnloadUnusedAssets() { throw new System.NotImplementedException(); }
    }
}
