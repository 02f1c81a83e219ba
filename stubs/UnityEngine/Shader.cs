// Stand-in for the Unity engine: Shader (Find gives one shader per name).
using System.Collections.Generic;

namespace UnityEngine;

public sealed class Shader : Object
{
    private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

    private Shader()
    {
    }

    public bool isSupported => true;

    /// <summary>
    /// Any non-empty name gets a shader here, while Unity returns null for unknown names.
    /// </summary>
    public static Shader Find(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        Shader shader;
        if (!s_shaders.TryGetValue(name, out shader))
        {
            shader = new Shader();
            shader.name = name;
            s_shaders[name] = shader;
        }
        return shader;
    }
}
