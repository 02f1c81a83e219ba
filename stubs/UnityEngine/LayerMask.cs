// Stand-in for the Unity engine: LayerMask (built-in layer names fixed, other names numbered from 8 in the order first asked).
using System;
using System.Collections.Generic;

namespace UnityEngine;

[Serializable]
public struct LayerMask
{
    private static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

    [SerializeField] private int m_mask;

    public int value { get { return m_mask; } set { m_mask = value; } }
    public static implicit operator int(LayerMask mask) => mask.m_mask;
    public static implicit operator LayerMask(int intVal) => new LayerMask { m_mask = intVal };

    public static int NameToLayer(string layerName)
    {
        if (string.IsNullOrEmpty(layerName))
        {
            return -1;
        }
        int layer = s_names.IndexOf(layerName);
        if (layer < 0 && s_names.Count < 32)
        {
            s_names.Add(layerName);
            layer = s_names.Count - 1;
        }
        return layer;
    }
}
