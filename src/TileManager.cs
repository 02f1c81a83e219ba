/*
 * Streams tile scenes into two TileSets: one in play and one waiting to follow it. LoadLevelDef
 * turns a LevelDefinition into TileDef entries on a queue. Each Update call hands at most one
 * entry to a coroutine, which loads or copies the scene, places it in its tile and duplicates it
 * two columns over. When the last entry has been taken and that load has finished, Update runs the
 * one-time finishing work and raises ActivatePending. ActivatePending later swaps the sets,
 * recycling the old active set as the new pending one.
 */
using System.Collections.Generic;
using MelriLor.Core;
using UnityEngine;

/// <summary>
/// TileManager is in charge of loading, and unloading of tile definitions 
/// loaded from the LevelGenerator. It contains References to two TileSets
/// which represent the current zone being played, and the pending zone that will be shown
/// once the player reaches the final row in the ActiveSet.
/// 
/// It interrogates each zone for its TileDefinition that were generated from a LevelDefinition
/// and caches a queue which in turn iterates over the TileDefinition and loads the specified ZoneGroup
/// required.
/// </summary>
public class TileManager
{
    #region Nested Types

    public enum TileState
    {
        Active,
        Pending
    }

    public enum TileType
    {
        Invalid = -1,
        Empty = 0,
        Start,
        Level,
        End
    }
    
    #endregion
    
    #region PRIVATE MEMBER VARIABLES
    
    /// <summary>
    /// Seconds of unscaled time spent while the queue had entries and loading was allowed. It is
    /// logged and cleared when the queue finishes.
    /// </summary>
    private float loadTime = 0f;
    
    // Reference To Parent LevelGenerator
    private LevelGenerator m_levelGenerator;

    // TileSets
    private TileSet m_activeSet;
    private TileSet m_pendingSet;
    
    // Parent of the two tile sets
    private GameObject m_tileParent;
    private GameObject m_levelRoot;

    private int loadCounter;
    
    // Tile Queue
    private Queue<TileDef> m_loadQueue = new Queue<TileDef>();
    
    /// <summary>
    /// Keyed by scene path, this holds the first object loaded for each scene, so repeats are
    /// instantiated from it instead of loading the scene again. It is cleared whenever the sets are
    /// reset or swapped, because the cached objects sit under the tile roots that are destroyed
    /// then.
    /// </summary>
    private Dictionary<string, GameObject> m_tileCache = new Dictionary<string, GameObject>();

    #endregion
    
    
    #region Public Members

    public TileManager(LevelGenerator levelGenerator, GameObject tileParent)
    {
        m_levelGenerator = levelGenerator;
        m_tileParent = tileParent;
        
        m_activeSet = new TileSet(TileState.Active, m_tileParent);
        m_pendingSet = new TileSet(TileState.Pending, m_tileParent);
        m_levelRoot = GameObject.FindGameObjectWithTag("LevelRoot");
    }

    /// <summary>
    /// Set once the final queue entry has been dequeued; it tells Update to finish the zone once
    /// that last load is done.
    /// </summary>
    private bool QueueEmptied { get; set; }
    
    public bool IsLoading { get; set; }

    public int LoadQueueSize { get { return m_loadQueue.Count; } }

    public bool LoadedEmptyTiles
    {
        get
        {
            return m_activeSet.GetGroupGameObject(TileType.Empty).transform.childCount >= 2;
        }
    }
    
    public TileSet ActiveSet
    {
        get
        {
            return m_activeSet;
        }
    }

    public void Update()
    {
        // Start as soon as the LoadQueue has been built otherwise stall until we can load
        if (QueueEmptied && IsLoading == false)
        {
            // Cleared first so this block runs once per filled queue. Premium pickups are placed
            // before TileBounds are added, and only tiles whose m_loaded flag is set get bounds.
            QueueEmptied = false;
            Debug.Log("Loading took: " + loadTime);
            loadTime = 0f;
            
            
            m_levelGenerator.ActiveSetMetaData.UnloadGroundResources();
            m_levelGenerator.GenerateDoodads();
            GeneratePremiumPickups();
            Singleton<LevelLoadController>.Instance.FinishLoad();

            for (int x = 0; x < m_activeSet.Width; x++)
            {
                for (int r = 0; r < m_activeSet.Length; r++)
                {
                    Tile tile = m_activeSet.GetTile(x, r);

                    if (!tile.m_loaded)
                    {
                        continue;
                    }
                    TileBounds bounds = tile.m_root.AddComponent<TileBounds>();
                    bounds.SetupTile();
                }
            }
            if (GameEventManager.Instance.ActivatePending != null)
            {
                GameEventManager.Instance.ActivatePending(m_activeSet);
            }
        }

        // At most one entry is started per call, and only while no load is in progress and
        // LevelLoadController allows it, so tiles arrive one after another across frames.
        if (m_loadQueue.Count > 0 && Singleton<LevelLoadController>.Instance.LoadingAllowed)
        {
            loadTime += Time.unscaledDeltaTime;
            if (IsLoading == false)
            {
                int oldSize = m_loadQueue.Count;
                TileDef def = m_loadQueue.Dequeue();
                LoadTile(def);

                if (oldSize > 0 && m_loadQueue.Count == 0)
                {
                    QueueEmptied = true;
                }
            }
        }
    }

    public void LoadLevelDef(LevelDefinition definition)
    {
        loadTime = 0f;
        // Load Scenes in
        TileSet tileSet;

        // The definition names which set to fill, so the same method serves both the active and
        // the pending set.
        if (definition.TileState == TileState.Active)
        {
            tileSet = m_activeSet;
        }
        else
        {
            tileSet = m_pendingSet;
        }

        int width = definition.TileWidth;
        int length = definition.TileLength;

        for (int l = 0; l < length; l++)
        {
            for (int w = 0; w < width; w++)
            {
                LevelDefinition.LevelTile def =  definition.GetTile(w,l);
                
                if (!def.Valid)
                {
                    continue;
                }

                Tile tile = tileSet.GetTile(w, l);
                
                // Empty tiles are flagged as loading too but never queued, so they take a place in
                // the grid without any scene.
                tile.FlagLoading();

                if (def.Empty)
                {
                    continue;
                }
                
                GameObject groupObj = tileSet.GetGroupGameObject(def.Category);
                TileDef tileDef = new TileDef(def.Scene, tile, groupObj);
                
                if (def.GroundPrefab != null)
                {
                    tileDef.AddPrefab(def.GroundPrefab);
                }

                if (def.Scene.Length > 0)
                {
                    // A scene spanning several rows is queued once, from its first row, and the
                    // ground prefabs of the rows it covers are appended in order. Example:
                    // Scene.Length 3 at row 5 collects the ground of rows 5, 6 and 7.
                    // AdditivelyLoadScene later places these at z offsets of 0, one and two tile
                    // sizes.
                    for(int hybridTileIndex = 1; hybridTileIndex < def.Scene.Length; ++hybridTileIndex) 
                    {
                        LevelDefinition.LevelTile defTile = definition.GetTile(w, l + hybridTileIndex);
                        
                        if (!defTile.Valid)
                        {
                            continue;
                        }

                        if (defTile.GroundPrefab != null)
                        {
                            tileDef.AddPrefab(defTile.GroundPrefab);
                        }
                    }
                }
                m_loadQueue.Enqueue(tileDef);

            }
        }
    }

    private void LoadTile(TileDef item, bool async = false)
    {
        m_levelGenerator.StartChildCoroutine(AdditivelyLoadScene(item));
    }

    private System.Collections.IEnumerator AdditivelyLoadScene(TileDef item)
    {
        // Only one load runs at a time; an overlapping call logs and ends without loading
        // anything.
        if (IsLoading)
        {
            Debug.LogError("Already loading zone");
            yield break;
        }
        
        Tile tile = item.m_targetTile;

        int x = tile.m_X;
        int z = tile.m_Y;
        string levelName = item.m_scene.ScenePath;

        IsLoading = true;
        
        GameObject loadedGameObject = null;
        
        // A repeat scene is copied from the cached object, with no frames waited.
        if (m_tileCache.ContainsKey(levelName))
        {
            loadedGameObject = GameObject.Instantiate(m_tileCache[levelName]);
        }
        else
        {
            // The scene's content is found as a root object named after the scene path, looked up
            // two frame ends after the additive load.
            Application.LoadLevelAdditive(levelName);
            // Wait for next update to get the load scene.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            loadedGameObject = GameObject.Find("/" + levelName);
            if (loadedGameObject != null)
            {
                // The cached object is the same one placed in this tile, so later copies include
                // anything added to it afterwards.
                m_tileCache.Add(levelName, loadedGameObject);
            }
        }

        if (loadedGameObject != null)
        {
            // Delete any leftover temporary objects
            for (int i = 0; i < loadedGameObject.transform.childCount; ++i)
            {
                // Children tagged Temporary include the ground prefabs added below, so a copy made
                // from the cache drops the previous ground before its own is added. Each one is
                // unparented before Destroy, which is deferred, so childCount shrinks at once and
                // the index steps back to revisit the slot.
                GameObject child = loadedGameObject.transform.GetChild(i).gameObject;
                if (child.CompareTag("Temporary"))
                {
                    child.transform.SetParent(null);
                    GameObject.Destroy(child);
                    --i;
                }
            }

            // Attach LoadedLevel
            tile.AttachGameObject(loadedGameObject, levelName);
            
            // Attach Meta data
            tile.AttachMetaData(item.m_scene);

            // Set Parent UTH Level Load
            loadedGameObject.transform.SetParent(item.m_parent.transform, false);

            if (item.m_groundPrefabs.Count > 0)
            {
                Vector3 localPrefabOffset = Vector3.zero;
                
                foreach(var prefab in item.m_groundPrefabs)
                {
                    var ground = GameResourcesObject.Instantiate(prefab);
                    ground.transform.SetParent(loadedGameObject.transform, false);
                    ground.transform.Translate(localPrefabOffset);
                    ground.tag = "Temporary";
                    // Each ground piece sits one tile size further along z than the last, matching
                    // the row order collected in LoadLevelDef.
                    localPrefabOffset.z += Tile.SIZE;
                }
            }
            
            // Show/Hide Powerups based on the flag.
            UpdatePowerupsForTile(tile);
            
            GameEventManager.Instance.LevelTileLoaded?.Invoke(loadedGameObject);

            TileSet set = tile.m_tileSet;
            // The copy goes into the tile two columns to the right in the same row and gets the
            // same scene metadata.
            int x2 = tile.m_X + 2;
            int z2 = tile.m_Y;
            Tile cloneTile = set.GetTile(x2, z2);
            
            var cloned = CloneTile(loadedGameObject);
            cloneTile.AttachGameObject(cloned, levelName + " (Clone)");
            
            // Attach Meta data
            cloneTile.AttachMetaData(item.m_scene);

            // Set Parent UTH Level Load
            cloned.transform.SetParent(item.m_parent.transform, false);

            // The rows a multi-row scene covers are redirected to its first tile, for both the
            // original and the copy.
            if (item.m_scene.Length > 1)
            {
                for (int i = 1; i < item.m_scene.Length; ++i)
                {
                    Tile nextRow = set.GetTile(x, z + i);
                    nextRow.OverrideTile(tile);

                    nextRow = set.GetTile(x2, z2 + i);
                    nextRow.OverrideTile(cloneTile);
                }
            }

        }

        // Cleared only at the end, so Update neither starts a new entry nor finishes the zone
        // until this tile is fully placed.
        IsLoading = false;
    }


    /// <summary>
    /// Instantiate takes a world position, but with no parent given and SetParent(..., false)
    /// applied afterwards, the value ends up as the local position. A source at local x 0 therefore
    /// gives a copy at local x of two tile sizes.
    /// </summary>
    private GameObject CloneTile(GameObject tile)
    {
        if (tile)
        {
            Vector3 localOffset = tile.transform.localPosition;
            localOffset += Vector3.right * Tile.SIZE * 2f;
            return GameObject.Instantiate(tile, localOffset, Quaternion.identity);
        }
        return null;
    }

    private void UpdatePowerupsForTile(Tile tile)
    {
        int levelRow = tile.m_Y;
        
        // The Cloned Tile is the same as this one
        
        GameObject tileObj = tile.m_root;
        
        for (int j = 0; j < tileObj.transform.childCount; j++)
        {
            GameObject child = tileObj.transform.GetChild(j).gameObject;
            
            if(child.name == "Powerups")
            {
				child.SetActive(false);
                // The Powerups child is always hidden first, and shown only on rows that are
                // multiples of TilesPerPowerUp and that have groups. Example: with TilesPerPowerUp
                // 4, rows 0, 4 and 8 qualify.
                if (levelRow % m_levelGenerator.TilesPerPowerUp == 0 && child.transform.childCount > 0)
                {
					child.SetActive(true);
					// With no more groups than PowerUpGroupsActivated, the groups keep their own
					// active states.
					if(child.transform.childCount <= m_levelGenerator.PowerUpGroupsActivated)
					{
						continue;
					}

					for(int k = 0; k < child.transform.childCount; k++)
					{
						child.transform.GetChild(k).gameObject.SetActive(false);
					}

					for (int k = 0; k < m_levelGenerator.PowerUpGroupsActivated; k++)
					{
						bool collected = false;
						// Draws random indexes from LevelRandom until one hits an inactive group,
						// so exactly PowerUpGroupsActivated distinct groups end up shown. There
						// are always more groups than that here, so an inactive one remains to be
						// found.
						while (collected == false)
						{
							int ranItemIndex = m_levelGenerator.LevelRandom.Range(0, child.transform.childCount);
							GameObject rndChild = child.transform.GetChild(ranItemIndex).gameObject;
							if (!rndChild.activeSelf)
							{
								rndChild.SetActive(true);
								collected = true;
							}
						}
					}
                }
            }
        }
    }

    public void SetupPendingSection()
    {
        // Move Pending Tile set
        Vector3 nextTileSetPos = m_pendingSet.Root.transform.position;
        // Places the pending set right after the active set's last loaded row: with FreeRow 20,
        // its root moves to z = 20 tile sizes.
        nextTileSetPos.z = Tile.SIZE * m_activeSet.FreeRow;
        
        m_pendingSet.Root.transform.position = nextTileSetPos;
    }

    public float ActivatePending()
    {
        // The old active set is reset and recycled as the pending set. The returned value is the z
        // the new active set had before SetActive moved it to 0.
        m_tileCache.Clear();
        TileSet temp = m_activeSet;
        temp.Reset();
        
        m_activeSet = m_pendingSet;
        
        float originalZ = m_activeSet.SetActive();
        
        m_pendingSet = temp;
        m_pendingSet.Root.name = "Pending";
        
        return originalZ;
    }

    public void Reset()
    {
        m_tileCache.Clear();
        m_activeSet.Reset();
        m_pendingSet.Reset();
    }

    public void ShiftColumn(int columnIndex, int direction)
    {
        if (columnIndex < 0 || columnIndex > 3)
        {
            Debug.Log("BAD NEWS");
        }
        // Shifted based on tile width size.
        
        for (int y = 0; y < m_activeSet.Length; y++)
        {
            Tile tile = m_activeSet.GetTile(columnIndex, y);
			// Column shifts move each tile by four times the direction, the row width, while
			// ShiftAllTiles passes the direction unchanged. Listeners get one TileShift per tile
			// in both sets.
			tile.Shift(direction * 4);

            if (GameEventManager.Instance.TileShift != null)
            {
                GameEventManager.Instance.TileShift(tile, columnIndex, direction);
            }
		}
		
		for (int y = 0; y < m_pendingSet.Length; y++)
		{
			Tile tile = m_pendingSet.GetTile(columnIndex, y);
			tile.Shift(direction * 4);

            if (GameEventManager.Instance.TileShift != null)
            {
                GameEventManager.Instance.TileShift(tile, columnIndex, direction);
            }
        }
    }

    public void ShiftAllTiles(int direction, bool excludePending)
    {
        m_activeSet.ShiftAllTiles(direction);
        if (!excludePending)
        {
            m_pendingSet.ShiftAllTiles(direction);
        }
    }

    // Returns stats about current position in our tilemap
    public Tile GetCurrentTile(out Vector3 localOffset)
    {
        Vector3 shipPosition = Ship.Instance.gameObject.transform.position;
        // The ship position plus fixed offsets is divided by Tile.SIZE and floored. The column is
        // then wrapped into 0 to 3, so -1 becomes 3 after the negative fix.
        float tileX = (shipPosition.x + 3000) / Tile.SIZE;
        float tileZ = (shipPosition.z + 1000f) / Tile.SIZE;

        int x = Mathf.FloorToInt(tileX);
        int z = Mathf.FloorToInt(tileZ);

        //number of tiles per row
        x  %= 4;
        
        if (x < 0)
        {
            x += 4;
        }
		
		Tile tile = null;
		
        // Rows at or past the active set's FreeRow map to the pending set's first row.
        if (z < m_activeSet.FreeRow)
        {
			tile = m_activeSet.GetTile(x,z);
        }
        else
        {
			tile = m_pendingSet.GetTile(x,0);
        }

        localOffset = Vector3.zero;

		if (tile != null && tile.GetRoot())
		{
			localOffset = shipPosition - tile.GetRoot().transform.position;
		}
        
        return tile;
    }

	private void ShuffleBag(ref List<Tile> bag)
	{
		// Swaps each slot with one at or after it, chosen by LevelRandom, so the shuffle follows
		// the level's random sequence.
		for(int i = 0; i < bag.Count; i++)
		{
			Tile val = bag[i];
			int newIndex = m_levelGenerator.LevelRandom.Range(i, bag.Count);
			bag[i] = bag[newIndex];
			bag[newIndex] = val;
		}
	}

	private void GeneratePremiumPickups()
	{
		int numPickups = Singleton<PremiumManager>.Instance.NumberOfShardsPerZone;

		// Set index 1 gets no shards, and later sets number theirs from zero. With 3 shards per
		// zone, set 2 uses 0 to 2 and set 4 uses 6 to 8.
		if(m_levelGenerator.SetTracker.CurrentIndex == 1)
			return;

		List<Tile> leftBag = new List<Tile>(32);
		List<Tile> rightBag = new List<Tile>(32);

		const int kFreeTileNotRequired = 2;
		// Only columns 0 and 1 are candidates, in rows 2 up to FreeRow - 2. Their copies two
		// columns over receive the matching shards.
		for (int i = kFreeTileNotRequired; i < ActiveSet.FreeRow - 1; i++)
		{
			Tile tile = ActiveSet.GetTile(0,i);
			leftBag.Add(tile);
			tile = ActiveSet.GetTile(1, i);
			leftBag.Add(tile);
		}
		
		ShuffleBag(ref leftBag);
		
		bool currentBagFlag = true; //Left True
		List<Tile> bag = leftBag;
		for (int i = 0; i < numPickups; ++i)
		{
			//this works because the storage buffer size is a multiple of the number of shards
			int shardIndex = i + (numPickups * (m_levelGenerator.SetTracker.CurrentIndex - 2));

			// Each drawn tile goes into the other bag. When the current bag runs dry, the other
			// one is shuffled and drawn from, so every candidate is drawn before any is drawn
			// again.
			if (bag.Count == 0)
			{
				bag = (currentBagFlag) ? rightBag : leftBag;
				currentBagFlag = !currentBagFlag;

				ShuffleBag(ref bag);
			}

			Tile tile = bag[0];
			bag.RemoveAt(0);
			
			if (currentBagFlag)
			{
				rightBag.Add(tile);
			}
			else
			{
				leftBag.Add(tile);
			}
			
			CoinPickUp[] coinPickUps = tile.GetRoot().GetComponentsInChildren<CoinPickUp>(true);
			if(coinPickUps.Length == 0)
				continue;

			// Drawn before the enable and index checks, so LevelRandom advances the same way
			// whether or not a shard is placed.
			int randomCoinIndex = m_levelGenerator.LevelRandom.Range(0, coinPickUps.Length);
			
			//Check the shard collection flag
			if(!Singleton<PremiumManager>.Instance.ShardCollectionEnabled)
				continue;
			
			if(!Singleton<PremiumManager>.Instance.IndexValid(shardIndex))
				continue;

			// The chosen coin is deregistered from CoinManager and replaced by a premium pickup
			// with the same position, rotation, parent and shard index.
			GameObject coin = coinPickUps[randomCoinIndex].gameObject;
			GameObject premiumPickupPrefab = Singleton<PremiumManager>.Instance.PremiumPickupPrefab;
			
			GameObject premiumPickupObj = GameObject.Instantiate(premiumPickupPrefab, coin.transform.position, coin.transform.rotation);
			PremiumPickUp premiumPickup = premiumPickupObj.GetComponent<PremiumPickUp>();
			premiumPickup.PickupIndex = shardIndex;
			premiumPickupObj.transform.SetParent(coin.transform.parent);
			
			CoinManager.Instance.DeregisterCoin(coin.transform);

			coin.transform.SetParent(null);
			GameObject.Destroy(coin);
			
			Tile cloneTile = ActiveSet.GetTile(tile.m_X + 2, tile.m_Y);
			coinPickUps = cloneTile.GetRoot().GetComponentsInChildren<CoinPickUp>(true);
			
			if(coinPickUps.Length == 0)
				continue;
			
            // The same coin index is used in the copy, so both columns show the shard at the same
            // spot.
            coin = coinPickUps[randomCoinIndex].gameObject;
			premiumPickupObj = GameObject.Instantiate(premiumPickupPrefab, coin.transform.position, coin.transform.rotation);
			premiumPickup = premiumPickupObj.GetComponent<PremiumPickUp>();
			premiumPickup.PickupIndex = shardIndex;
			premiumPickupObj.transform.SetParent(coin.transform.parent);
			
			CoinManager.Instance.DeregisterCoin(coin.transform);

			coin.transform.SetParent(null);
			GameObject.Destroy(coin);
		}
	}

    #endregion
}
