using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Builds the level section by section from the level data file. It owns the TileManager and updates it
/// each frame, fills the active set with a LevelDefinition made from the current set's scenes, places the
/// pending set after it, and activates the pending set as the ship reaches it: the world is shifted back
/// and the next section is loaded.
/// </summary>
public class LevelGenerator : MonoBehaviour
{
    private const string LEVEL_DATA = "Level/LevelData";
    // Columns 0 and 1 are built; TileManager mirrors them into columns 2 and 3.
    private const int TILE_COLUMNS = 2;

    [SerializeField] private GameObject m_tileParent = null;
    [SerializeField] private GameObject m_doodadParent = null;

    private TileManager m_tileManager;
    private SetTracker m_setTracker;
    private int m_tilesPerPowerUp;
    private int m_powerUpGroupsActivated;
    private bool m_loadingSection;

    public int SectionsToSkip { get; set; }

    /// <summary>The section reached, counted from 1.</summary>
    public int CurrentSection
    {
        get { return SetTracker.CurrentIndex; }
    }

    public bool HasLoadedFirstSection { get; private set; }

    public SetMetaData ActiveSetMetaData
    {
        get { return SetTracker.CurrentSet; }
    }

    public SetTracker SetTracker
    {
        get { Initialise(); return m_setTracker; }
    }

    public GameRandom LevelRandom
    {
        get { return SetTracker.Random; }
    }

    public int TilesPerPowerUp
    {
        get { Initialise(); return m_tilesPerPowerUp; }
    }

    public int PowerUpGroupsActivated
    {
        get { Initialise(); return m_powerUpGroupsActivated; }
    }

    private TileManager TileManager
    {
        get { Initialise(); return m_tileManager; }
    }

    private void OnEnable()
    {
        GameEventManager.Instance.ActivatePending += OnSectionLoaded;
    }

    private void OnDisable()
    {
        GameEventManager.Instance.ActivatePending -= OnSectionLoaded;
    }

    private void Update()
    {
        TileManager.Update();

        if (HasLoadedFirstSection && !m_loadingSection && Ship.Instance != null)
        {
            Vector3 offset;
            Tile tile = TileManager.GetCurrentTile(out offset);
            if (tile != null && tile.m_tileSet != TileManager.ActiveSet)
            {
                MoveOn(Ship.Instance.transform);
            }
        }
    }

    /// <summary>
    /// Empties both sets and puts the level back at the section after the skipped ones.
    /// </summary>
    public void Reset()
    {
        HasLoadedFirstSection = false;
        m_loadingSection = false;
        TileManager.Reset();
        foreach (TileWrapper wrapper in GetComponentsInChildren<TileWrapper>(true))
        {
            wrapper.Reset();
        }
        SetTracker.SetSection(Mathf.Max(0, SectionsToSkip) + 1);
    }

    public void BuildLevel()
    {
        LoadSection(CurrentSection);
    }

    public void GenerateDoodads()
    {
        DoodadGenerator.Generate(ActiveSetMetaData, m_doodadParent, SetTracker);
    }

    public void StartChildCoroutine(IEnumerator routine)
    {
        StartCoroutine(routine);
    }

    public void ShiftColumn(int column, int direction)
    {
        TileManager.ShiftColumn(column, direction);
    }

    private void OnSectionLoaded(TileSet set)
    {
        m_loadingSection = false;
        HasLoadedFirstSection = true;
        m_tileManager.SetupPendingSection();
    }

    /// <summary>
    /// The pending set becomes the active one at z = 0, so the ship moves back by its old z, and back by
    /// the columns it has wrapped, with the wrapper; then the next section loads into it.
    /// </summary>
    private void MoveOn(Transform ship)
    {
        TileWrapper wrapper = GetComponentInChildren<TileWrapper>();
        int columns = wrapper != null ? wrapper.ColumnOffset : 0;
        float z = m_tileManager.ActivatePending();
        TileSet active = m_tileManager.ActiveSet;
        for (int i = 0; i < active.Width * active.Length; i++)
        {
            // The wrapper goes back to column 0 below, so the new active set drops its wrap shifts.
            active.GetTile(i % active.Width, i / active.Width).Reset();
        }
        Vector3 shift = new Vector3(-columns * Tile.SIZE, 0f, -z);
        ship.position = ship.position + shift;
        if (wrapper != null)
        {
            wrapper.Reset();
        }
        if (GameEventManager.Instance.LevelOriginMoved != null)
        {
            GameEventManager.Instance.LevelOriginMoved(shift);
        }

        LoadSection(CurrentSection + 1);
        if (GameEventManager.Instance.SectionReached != null)
        {
            GameEventManager.Instance.SectionReached(CurrentSection);
        }
    }

    private void LoadSection(int section)
    {
        SetTracker.SetSection(section);
        m_loadingSection = true;
        TileManager.LoadLevelDef(BuildDefinition(ActiveSetMetaData));
    }

    /// <summary>
    /// Row 0 holds start scenes and the last row end scenes; each free tile between gets a level scene
    /// that fits before the next filled row, and the rows a longer scene covers are blanks. Every row
    /// has the set's ground.
    /// </summary>
    private LevelDefinition BuildDefinition(SetMetaData set)
    {
        int rows = set.Rows;
        GameRandom random = LevelRandom;
        LevelDefinition definition = new LevelDefinition(rows, TILE_COLUMNS, TileManager.TileState.Active);
        for (int x = 0; x < TILE_COLUMNS; x++)
        {
            definition.GetTile(x, 0).AttachTile(set.PickScene(TileManager.TileType.Start, 1, random), TileManager.TileType.Start);
            definition.GetTile(x, rows - 1).AttachTile(set.PickScene(TileManager.TileType.End, 1, random), TileManager.TileType.End);
        }
        for (int y = 1; y < rows - 1; y++)
        {
            for (int x = 0; x < TILE_COLUMNS; x++)
            {
                LevelDefinition.LevelTile tile = definition.GetTile(x, y);
                if (tile.Valid)
                {
                    continue;
                }
                SceneMetaData scene = set.PickScene(TileManager.TileType.Level, definition.GetMaxTileLength(tile), random);
                tile.AttachTile(scene, TileManager.TileType.Level);
                for (int i = 1; i < scene.Length; i++)
                {
                    definition.GetTile(x, y + i).AttachBlank();
                }
            }
        }
        for (int i = 0; i < rows * TILE_COLUMNS; i++)
        {
            definition.GetTile(i % TILE_COLUMNS, i / TILE_COLUMNS).GroundPrefab = set.Ground;
        }
        return definition;
    }

    private void Initialise()
    {
        if (m_tileManager != null)
        {
            return;
        }
        if (m_doodadParent == null)
        {
            m_doodadParent = new GameObject("Doodads");
            m_doodadParent.transform.SetParent(transform, false);
        }

        JsonElement data = JsonDocument.Parse(Resources.Load<TextAsset>(LEVEL_DATA).text).RootElement;
        m_tilesPerPowerUp = data.GetProperty("TilesPerPowerUp").GetInt32();
        m_powerUpGroupsActivated = data.GetProperty("PowerUpGroupsActivated").GetInt32();
        List<SetMetaData> sets = new List<SetMetaData>();
        foreach (JsonElement set in data.GetProperty("Sets").EnumerateArray())
        {
            sets.Add(SetMetaData.Parse(set, gameObject));
        }
        m_setTracker = new SetTracker(sets, data.GetProperty("Seed").GetInt32());
        m_tileManager = new TileManager(this, m_tileParent != null ? m_tileParent : gameObject);
    }
}
