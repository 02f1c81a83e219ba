// Stand-in for the Unity engine: WWW, reading file URLs and plain paths (done on the next frame); other URLs fail as unreachable.
using System;
using System.IO;
using System.Text;

namespace UnityEngine;

public class WWW : CustomYieldInstruction, IDisposable
{
    private readonly int m_startFrame = Time.frameCount;
    private readonly string m_url;
    private readonly string m_path;
    private readonly byte[] m_bytes;
    private readonly string m_error;
    private AssetBundle m_assetBundle;

    public WWW(string url)
    {
        m_url = url;
        string path = url;
        if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
        {
            path = Uri.UnescapeDataString(url.Substring(5));
            while (path.StartsWith("//"))
            {
                path = path.Substring(1);
            }
        }
        else if (url.Contains("://"))
        {
            m_error = "unreachable";
            return;
        }
        m_path = path;
        if (File.Exists(path))
        {
            m_bytes = File.ReadAllBytes(path);
        }
        else if (Directory.Exists(path))
        {
            m_bytes = new byte[0];
        }
        else
        {
            m_error = "Couldn't open file " + path;
        }
    }

    /// <summary>
    /// The version and crc are ignored and nothing is cached, so each call builds a new WWW and
    /// reads the file again.
    /// </summary>
    public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
    public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(url);
    public string url => m_url;
    public bool isDone => Time.frameCount > m_startFrame;
    public float progress => isDone ? 1f : 0f;
    public string error => isDone ? m_error : null;
    /// <summary>
    /// Before the next frame this gives an empty array even for a file URL, whereas Unity waits for
    /// a file load to finish.
    /// </summary>
    public byte[] bytes => isDone && m_bytes != null ? m_bytes : new byte[0];
    public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');

    public AssetBundle assetBundle
    {
        get
        {
            if (m_assetBundle == null && isDone && m_error == null)
            {
                m_assetBundle = AssetBundle.Open(m_path);
            }
            return m_assetBundle;
        }
    }

    public override bool keepWaiting => !isDone;

    public void Dispose()
    {
    }
}
