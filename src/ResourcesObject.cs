using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// A reference to an asset under Resources by its path, loaded on first use and released by Unload.
/// </summary>
[Serializable]
public class ResourcesObject
{
    [SerializeField]
    private string m_path;

    private Object m_asset;

    public ResourcesObject()
    {
    }

    public ResourcesObject(string path)
    {
        m_path = path;
    }

    public string Path
    {
        get { return m_path; }
    }

    /// <summary>
    /// Loads the asset as T. With keep set it stays loaded and is handed out again until Unload.
    /// </summary>
    public T LoadAs<T>(bool keep) where T : Object
    {
        T asset = m_asset as T;
        if (asset == null)
        {
            asset = Resources.Load<T>(m_path);
            if (keep)
            {
                m_asset = asset;
            }
        }
        return asset;
    }

    public void Unload()
    {
        m_asset = null;
    }
}
