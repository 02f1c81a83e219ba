// Stand-in for the Unity engine: TextAsset.
using System.Text;

namespace UnityEngine;

public class TextAsset : Object
{
    private readonly byte[] m_bytes;

    public TextAsset()
        : this("")
    {
    }

    public TextAsset(string text) => m_bytes = Encoding.UTF8.GetBytes(text ?? "");

    internal TextAsset(byte[] bytes) => m_bytes = bytes;

    public string text => Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF');
    public byte[] bytes => m_bytes;
    public override string ToString() => text;
}
