using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// A set of the level data: its rows, its tile scenes, the ground prefab under each row and its doodads.
/// </summary>
public class SetMetaData : ScriptableObject
{
    private List<SceneMetaData> m_scenes = new List<SceneMetaData>();

    public List<DoodadData> Doodads { get; set; }

    public int Rows { get; private set; }

    public ResourcesObject Ground { get; private set; }

    public void UnloadGroundResources()
    {
        Ground.Unload();
    }

    /// <summary>
    /// A random scene of the type that spans no more than maxLength rows.
    /// </summary>
    public SceneMetaData PickScene(TileManager.TileType type, int maxLength, GameRandom random)
    {
        List<SceneMetaData> fits = m_scenes.FindAll(s => s.Type == type && s.Length <= maxLength);
        return fits[random.Range(0, fits.Count)];
    }

    /// <summary>
    /// Reads a set of the level data file. Doodad prefabs are made as templates held by templateOwner.
    /// </summary>
    public static SetMetaData Parse(JsonElement data, GameObject templateOwner)
    {
        SetMetaData set = new SetMetaData();
        set.name = data.GetProperty("Name").GetString();
        set.Rows = data.GetProperty("Rows").GetInt32();
        set.Ground = new ResourcesObject(data.GetProperty("Ground").GetString());
        foreach (JsonElement item in data.GetProperty("Scenes").EnumerateArray())
        {
            SceneMetaData scene = new SceneMetaData();
            scene.name = scene.ScenePath = item.GetProperty("ScenePath").GetString();
            scene.Length = item.GetProperty("Length").GetInt32();
            scene.Type = Enum.Parse<TileManager.TileType>(item.GetProperty("Type").GetString());
            set.m_scenes.Add(scene);
        }
        set.Doodads = new List<DoodadData>();
        foreach (JsonElement item in data.GetProperty("Doodads").EnumerateArray())
        {
            DoodadData doodad = new DoodadData();
            doodad.name = item.GetProperty("Name").GetString();
            doodad.DoodadPrefab = GameResourcesObject.InstantiateTemplate(new ResourcesObject(item.GetProperty("Prefab").GetString()), templateOwner);
            doodad.Number = item.GetProperty("Number").GetInt32();
            doodad.MinX = item.GetProperty("MinX").GetSingle();
            doodad.MaxX = item.GetProperty("MaxX").GetSingle();
            doodad.MinY = item.GetProperty("MinY").GetSingle();
            doodad.MaxY = item.GetProperty("MaxY").GetSingle();
            doodad.MinZ = item.GetProperty("MinZ").GetSingle();
            doodad.MaxZ = item.GetProperty("MaxZ").GetSingle();
            doodad.RotationMin = ReadVector(item.GetProperty("RotationMin"));
            doodad.RotationMax = ReadVector(item.GetProperty("RotationMax"));
            set.Doodads.Add(doodad);
        }
        return set;
    }

    private static Vector3 ReadVector(JsonElement array)
    {
        return new Vector3(array[0].GetSingle(), array[1].GetSingle(), array[2].GetSingle());
    }
}
