using System.Text.Json;
using MelriLor.Core;
using UnityEngine;

/// <summary>
/// Premium shards: how many each zone places and whether collecting them is on (level data file), and
/// which of them have been collected (PlayerPrefs). Section s (counted from 1, as CurrentSection) holds
/// the indices from (s - 2) * NumberOfShardsPerZone, as TileManager places them.
/// </summary>
public class PremiumManager : Singleton<PremiumManager>
{
    private const string LEVEL_DATA = "Level/LevelData";
    private const string COLLECTED_KEY = "PremiumShard_";

    private bool m_loaded;
    private int m_shardsPerZone;
    private int m_zones;
    private bool m_enabled;
    private string m_prefabPath;
    private GameObject m_premiumPickupPrefab;

    public int NumberOfShardsPerZone
    {
        get { Load(); return m_shardsPerZone; }
    }

    public bool ShardCollectionEnabled
    {
        get { Load(); return m_enabled; }
    }

    public GameObject PremiumPickupPrefab
    {
        get
        {
            if (m_premiumPickupPrefab == null)
            {
                Load();
                m_premiumPickupPrefab = GameResourcesObject.InstantiateTemplate(new ResourcesObject(m_prefabPath), gameObject);
                if (m_premiumPickupPrefab.GetComponent<PremiumPickUp>() == null)
                {
                    m_premiumPickupPrefab.AddComponent<PremiumPickUp>();
                    m_premiumPickupPrefab.AddComponent<Collider>();
                }
            }
            return m_premiumPickupPrefab;
        }
    }

    /// <summary>
    /// An index is valid inside the shard storage (Zones blocks of NumberOfShardsPerZone) while not yet collected.
    /// </summary>
    public bool IndexValid(int index)
    {
        return index >= 0 && index < NumberOfShardsPerZone * m_zones && PlayerPrefs.GetInt(COLLECTED_KEY + index, 0) == 0;
    }

    public int NumberShardsCollectedInSection(int section)
    {
        int collected = 0;
        int first = (section - 2) * NumberOfShardsPerZone;
        for (int index = Mathf.Max(0, first); index < first + m_shardsPerZone; index++)
        {
            collected += PlayerPrefs.GetInt(COLLECTED_KEY + index, 0);
        }
        return collected;
    }

    public void Collect(int index)
    {
        if (!IndexValid(index))
        {
            return;
        }
        PlayerPrefs.SetInt(COLLECTED_KEY + index, 1);
        Profile.PlayerProfile.HardCurrency.Increase(1, Profile.ProfileCurrency.ChangeType.Awarded);
        if (GameEventManager.Instance.GemPickedUp != null)
        {
            GameEventManager.Instance.GemPickedUp(1);
        }
    }

    private void Load()
    {
        if (m_loaded)
        {
            return;
        }
        m_loaded = true;
        TextAsset data = Resources.Load<TextAsset>(LEVEL_DATA);
        JsonElement premium = JsonDocument.Parse(data.text).RootElement.GetProperty("Premium");
        m_shardsPerZone = premium.GetProperty("ShardsPerZone").GetInt32();
        m_zones = premium.GetProperty("Zones").GetInt32();
        m_enabled = premium.GetProperty("Enabled").GetBoolean();
        m_prefabPath = premium.GetProperty("Prefab").GetString();
    }
}
