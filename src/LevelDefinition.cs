using UnityEngine;
using System.Collections.Generic;

public class LevelDefinition {
	// This class is used to describe a level structured into tiles
	// The level is described as follows:
	//   -  The LEVEL is a series of TILES that is TileLength units deep and TileWidth units wide
	//   -  A TILE is an area within the level that at full size is 64 units deep and TileWidth units wide.
	//   -  The SHIP moves left and right from one SETTILE to another.
	//
	//   Tiles can act differently depending on the position of the ship
	//
	//	     LEVEL                       TILE                        SHIP
	//
	//        *                          : : : :                       O
	//        :                          :*:*:*:
	//        :         ___________      : : : :
	//        :        /           \     :O: : :
	//        :   ____/	           \____:_:_:_O
	//        :  /            /\         :*:*:|: ..  \
	//        : /            [][]        : : :|: ..  / Magnet
	//        :/                         :o: :|:o: : / Active
	//        /                          : : :+:o: :
	//        *----------+----------------------------------+

	// Public Members

	public LevelDefinition(int length, int width, TileManager.TileState state) {
		m_tileLength = length;
		m_tileWidth = width;
		TileState = state;

		// Setup all tiles
		for (int i = 0; i < length*width; i++) {			
			LevelTile tile = new LevelTile();

			tile.x = i % width;
			tile.y = i / width;

			m_tiles.Add(tile);
		}
	}

	public int TileLength {
		get{ return m_tileLength; }
	}

	public int TileWidth {
		get{ return m_tileWidth; }
	}

	public TileManager.TileState TileState {
		get; set;
	}

	public int CurrentRow {
		get; set;
	}

    public void Reset() {
		CurrentRow = 0;
		foreach (LevelTile tile in m_tiles) {
			tile.Reset();
		}
	}

	public LevelTile GetTile(int x, int y) {
		// Only the flat index is bounds-checked, so callers must keep x within 0 to width - 1. At
		// width 3, (3, 0) returns tile (0, 1).
		int index = x + y * m_tileWidth;
		if ( index >= 0  && index < m_tiles.Count) {
			return m_tiles[index];
		}
		return null;
	}

	/// <summary>
	/// Counts the rows from this tile up to the next valid tile or the end of the grid, capped at
	/// 4. Example: if y + 1 is unset and y + 2 is valid, the result is 2.
	/// </summary>
	public int GetMaxTileLength(LevelTile tile) {		
		for (int i = 1; i < 4; i++) {			
			LevelTile nextTile = GetTile(tile.x, tile.y + i);
			if (nextTile == null)
			{
				return i;
			}
			// Blank tiles are also valid, so they end the span too.
			if (nextTile.Valid) {
				return i;
			}
		}
		return 4;
	}

	// Public Structures

	public class LevelTile {
		private TileManager.TileType m_category = TileManager.TileType.Invalid;
		private SceneMetaData m_tile;
		private ResourcesObject m_groundPrefab;
		private bool m_loaded = false;
		private bool m_valid = false;
		public int x = -1;
		public int y = -1;

		public bool Valid {
			get{ return m_valid; }
		}

		public bool Empty {
			get; private set;
		}

		public TileManager.TileType Category {
			get{ return m_category; }
		}

		public SceneMetaData Scene {
			get{ return m_tile; }
		}

		public ResourcesObject GroundPrefab {
			get{ return m_groundPrefab; }
			set{ m_groundPrefab = value; }
		}

		public void AttachTile (SceneMetaData tile, TileManager.TileType category) {
			m_tile = tile;
			m_valid = true;
			m_category = category;
		}

		/// <summary>
		/// A blank counts as a filled slot. Valid and Empty are both true.
		/// </summary>
		public void AttachBlank() {
			Empty = true;
			m_valid = true;
		}

		/// <summary>
		/// x and y are not reset here, so a tile keeps its grid position across resets.
		/// </summary>
		public void Reset() {
			m_loaded = false;
			m_valid = false;
			m_tile = null;
			m_groundPrefab = null;
			Empty = false;
		}
	}

	// Private Members
	private int m_tileLength;
	private int m_tileWidth;
	private List<LevelTile> m_tiles = new List<LevelTile>();
}
