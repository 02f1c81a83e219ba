// Stand-in for the Unity engine: Material, keeping the properties set on it.
using System.Collections.Generic;

namespace UnityEngine;

public class Material : Object
{
    private Dictionary<string, object> m_properties = new Dictionary<string, object>();

    public Material(Shader shader)
    {
        this.shader = shader;
        name = shader != null ? shader.name : "";
    }

    public Material(Material source)
    {
        shader = source.shader;
        name = source.name;
        m_properties = new Dictionary<string, object>(source.m_properties);
    }

    public Shader shader { get; set; }

    /// <summary>
    /// True only for a name passed to one of the Set methods; Unity's HasProperty asks the shader,
    /// so it is also true for a shader property that was never set.
    /// </summary>
    public bool HasProperty(string name) => m_properties.ContainsKey(name);
    public void SetFloat(string name, float value) => m_properties[name] = value;
    public void SetColor(string name, Color value) => m_properties[name] = value;
    public void SetTexture(string name, Texture value) => m_properties[name] = value;
    public void SetMatrix(string name, Matrix4x4 value) => m_properties[name] = value;
    public float GetFloat(string name) => Get<float>(name);
    public Color GetColor(string name) => Get<Color>(name);
    public Texture GetTexture(string name) => Get<Texture>(name);
    public Matrix4x4 GetMatrix(string name) => Get<Matrix4x4>(name);

    private T Get<T>(string name) => m_properties.TryGetValue(name, out object value) && value is T typed ? typed : default(T);

    internal override Object CloneAsset() => new Material(this);
}
