using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small container for levelGenerator,
/// has responsibility for setting up, cleaning up reference to tiles and groups,
/// using existing tiles flags
/// </summary>
[Serializable]
public class TileSet
{
    /// <summary>
    /// The width is fixed here; the row count defaults to DEFAULT_SIZE and GetTile checks y against
    /// the set's own size.
    /// </summary>
    private const int DEFAULT_SIZE = 32;
    private const int DEFAULT_WIDTH = 4;

    // State of Tile
    private TileManager.TileState m_state;

    // Parent of the TileSet
    private GameObject m_tileParent;

    private GameObject m_tileRoot;
    private GameObject m_emptyRoot;
    private GameObject m_startRoot;
    private GameObject m_levelRoot;
    private GameObject m_endRoot;
	
    // List of tiles
    private List<Tile> m_tiles = new List<Tile>();

    // size of the TileSet
    private int m_size = DEFAULT_SIZE;

    // Sets up the TileSet
    public TileSet(TileManager.TileState state, GameObject tileParent, int size = DEFAULT_SIZE)
    {
        m_state = state;
        m_tileParent = tileParent;

        m_size = size;

        // Generate tiles and store them in a linear array internally
        for (int height = 0; height < size; height++)
        {
            for (int width = 0; width < TileSet.DEFAULT_WIDTH; width++)
            {
                Tile tile = new Tile();
                tile.m_X = width;
                tile.m_Y = height;
                tile.m_tileSet = this;
				
                m_tiles.Add(tile);
            }
        }

        SetupTiles();
    }

    #region Public Members
    
    public int Length
    {
        get
        {
            return m_size;
        }
    }

    public int Width
    {
        get
        {
            return DEFAULT_WIDTH;
        }
    }

    public GameObject Root
    {
        get
        {
            return m_tileRoot;
        }
    }
	
	/// <summary>
	/// Returns the row of the first column-0 tile that is not loadable, or -1 if there is none.
	/// This assumes tiles are left-aligned.
	/// </summary>
	public int FreeRow
	{
		get
		{
			for (int i = 0; i < m_tiles.Count; i++)
			{
				//We assume the system is always left aligned. the first free tile is left.
				if (!m_tiles[i].m_isLoadable && m_tiles[i].m_X == 0)
				{
					return m_tiles[i].m_Y;
				}
			}

			return -1;
		}
	}

    private void SetupTiles()
    {
        // Create TileRoot
        m_tileRoot = new GameObject(m_state.ToString());
        m_tileRoot.transform.SetParent(m_tileParent.transform);

        m_emptyRoot = CreateGameObjectWithParent("Empty Group", m_tileRoot);
        m_startRoot = CreateGameObjectWithParent("Start Group", m_tileRoot);
        m_levelRoot = CreateGameObjectWithParent("Level Group", m_tileRoot);
        m_endRoot = CreateGameObjectWithParent("End Group", m_tileRoot);
    }

    private void DestroyGameObjects()
    {
        if(m_tileRoot)
            GameObject.Destroy(m_tileRoot);
    }
	
	// Based on the tile width setting we divide by the tile width to get the tile
	//switch between left to right system and striped system

    public Tile GetTile(int x, int y)
    {
        if (x < 0 || x >= DEFAULT_WIDTH)
            return null;
        if (y < 0 || y >= m_size)
            return null;

        // Storage is row-major, so index = x + 4 * y. Example: (2, 3) is index 14.
        return m_tiles[x + DEFAULT_WIDTH * y];
    }

    public GameObject GetGroupGameObject(TileManager.TileType type)
    {
        switch(type)
        {
            case(TileManager.TileType.Empty):
                return m_emptyRoot;

            case (TileManager.TileType.Start):
                return m_startRoot;

            case (TileManager.TileType.Level):
                return m_levelRoot;

            case (TileManager.TileType.End):
                return m_endRoot;
        }
        // Invalid or other types fall back to the set root.
        return m_tileRoot;
    }

    // returns the original z position of th root game object so we can shift it back to 0
    public float SetActive()
    {
        m_tileRoot.name = "Active";
        Vector3 position = m_tileRoot.transform.position;
        float z = position.z;
        position.z = 0f;
        m_tileRoot.transform.position = position;

        return z;
    }

    /// <summary>
    /// Resets each tile and rebuilds the root and group objects. Old children are destroyed with
    /// the old root.
    /// </summary>
    public void Reset()
    {
        Utilities.CleanUpAnimation(m_tileRoot);
        foreach(Tile tile in m_tiles)
        {
            tile.Reset();
        }

        DestroyGameObjects();

        SetupTiles();
    }
	
	
	#endregion

    #region Private Members

    // Method for consistency creating GameObject With Parent
    private GameObject CreateGameObjectWithParent(string name, GameObject parent)
    {
        GameObject gO = new GameObject(name);
        gO.transform.SetParent(parent.transform, false);
        return gO;
    }

    #endregion
	
	#region Tile Shifting

	/// <summary>
	/// Unlike ShiftColumn, this passes the direction unscaled to every tile.
	/// </summary>
	public void ShiftAllTiles(int direction)
	{
		foreach(var tile in m_tiles)
		{
			tile.Shift(direction);

            if (GameEventManager.Instance.TileShift != null)
            {
                GameEventManager.Instance.TileShift(tile, tile.m_X, direction);
            }
        }
	}
	

	#endregion
}
