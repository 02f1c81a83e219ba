using UnityEngine;

/// <summary>
/// One cell of a TileSet (2000 units square): the loaded scene root placed at its column and row, or,
/// for a row covered by a longer scene, the tile owning that scene.
/// </summary>
public class Tile
{
    public const float SIZE = 2000f;

    public int m_X;
    public int m_Y;
    public TileSet m_tileSet;
    public bool m_loaded;
    public bool m_isLoadable;
    public GameObject m_root;

    private Tile m_owner;
    private SceneMetaData m_metaData;
    // Tile widths this tile has been shifted sideways by wrapping.
    private int m_shift;

    public void FlagLoading()
    {
        m_isLoadable = true;
    }

    /// <summary>
    /// Column 1 is centred on x = 0, so column x sits at (x - 1) * 2000 plus its wrap shift; row y at
    /// z = y * 2000 within its set.
    /// </summary>
    public void AttachGameObject(GameObject root, string name)
    {
        m_root = root;
        m_loaded = true;
        root.name = name;
        root.transform.localPosition = new Vector3((m_X - 1 + m_shift) * SIZE, 0f, m_Y * SIZE);
    }

    public void AttachMetaData(SceneMetaData metaData)
    {
        m_metaData = metaData;
    }

    public void OverrideTile(Tile owner)
    {
        m_owner = owner;
    }

    public void Shift(int direction)
    {
        m_shift += direction;
        if (m_root != null)
        {
            m_root.transform.position = m_root.transform.position + Vector3.right * (direction * SIZE);
        }
    }

    public GameObject GetRoot()
    {
        if (m_owner != null)
        {
            return m_owner.GetRoot();
        }
        return m_root;
    }

    public void Reset()
    {
        m_loaded = false;
        m_isLoadable = false;
        m_root = null;
        m_owner = null;
        m_metaData = null;
        m_shift = 0;
    }
}
