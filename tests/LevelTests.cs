/*
 * Drives the level generator in a built game scene whose tile scenes are minimal roots registered
 * for each scene path in LevelData.json, then checks tile loading, power-up and premium shard
 * placement, set activation, column wrapping, retries, doodads, seeded randomness and coin
 * effects. Scene tests call BuildScene first; it counts ActivatePending events in m_setsLoaded,
 * which StartLevel and WaitForSet use to wait until exactly one more set is ready. Tiles, Pending
 * and Found read generator internals and live objects after frames have advanced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using MelriLor.Core;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class LevelTests : TestScene
    {
        private Game m_game;
        private LevelGenerator m_level;
        /// <summary>
        /// Counts ActivatePending events raised since BuildScene subscribed.
        /// </summary>
        private int m_setsLoaded;

        /// <summary>
        /// The game scene as the start builds it, a CoinManager, and each tile scene of the level data
        /// registered as a root with a Powerups group of three and two coins.
        /// </summary>
        private void BuildScene()
        {
            // Static fields outlive a single test, so the event manager's instance and
            // CoinManager's static unavailable flag are reset before a new scene is built.
            GameEventManager.s_instance = null;
            typeof(CoinManager).GetField("unavailable", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Level", "LevelData.json");
            // Every ScenePath in each Sets entry's Scenes array gets its own builder, so the
            // generator can load any scene the data names.
            foreach (JsonElement set in JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("Sets").EnumerateArray())
            {
                foreach (JsonElement scene in set.GetProperty("Scenes").EnumerateArray())
                {
                    string name = scene.GetProperty("ScenePath").GetString();
                    // The lambda captures the foreach-scoped name, so each registered builder
                    // makes a root named for its own path.
                    EngineHost.RegisterScene(name, () =>
                    {
                        GameObject root = new GameObject(name);
                        GameObject powerups = Child("Powerups", root);
                        for (int i = 0; i < 3; i++)
                        {
                            Child("PowerUp" + i, powerups);
                        }
                        Child("Coin0", root).AddComponent<CoinPickUp>();
                        Child("Coin1", root).AddComponent<CoinPickUp>();
                    });
                }
            }
            m_game = GameScene.Build();
            // Two frames let the built game start before the generator is read; sets activated
            // before the handler is attached are not counted.
            Frames(2);
            m_level = m_game.LevelGenerator;
            GameEventManager.Instance.ActivatePending += set => m_setsLoaded++;
        }

        private static GameObject Child(string name, GameObject parent)
        {
            GameObject child = new GameObject(name);
            // Passing false keeps the child's local transform at identity under its parent instead
            // of preserving its world position.
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        /// <summary>The level generator started on its own at the section after the skipped ones.</summary>
        private void StartLevel(int skip)
        {
            m_level.gameObject.SetActive(true);
            Ship.Instance.transform.position = Vector3.zero;
            Singleton<LevelLoadController>.Instance.StartLoad(false);
            // SectionsToSkip must be set before Reset, which derives CurrentSection from it: skip
            // 0 gives section 1 and skip 1 gives section 2, as the retry test asserts.
            m_level.SectionsToSkip = skip;
            m_level.Reset();
            m_level.BuildLevel();
            WaitForSet();
        }

        private void WaitForSet()
        {
            // Advances up to 300 frames until the counter moves; the assertion fails if no set
            // activates in that time or if more than one activates in the final frame.
            int loaded = m_setsLoaded;
            for (int i = 0; i < 300 && m_setsLoaded == loaded; i++)
            {
                Frames(1);
            }
            Assert.Equal(loaded + 1, m_setsLoaded);
        }

        /// <summary>The ship's collider entering the scene's wrap trigger of that side.</summary>
        private void Wrap(TileWrapTrigger.WrapSide side)
        {
            // First throws if no trigger of that side exists; sending the ship's own collider
            // means its current tag and layer take part, which the wrap test relies on.
            TileWrapTrigger trigger = m_level.GetComponentsInChildren<TileWrapTrigger>().First(t => t.m_side == side);
            EngineHost.SendTrigger(trigger.GetComponent<Collider>(), m_game.Ship.GetComponentInChildren<Collider>());
        }

        private TileManager Tiles
        {
            // Reads the generator's m_tileManager field through the base class's Get helper;
            // Pending reads the manager's m_pendingSet the same way.
            get { return Get<TileManager>(m_level, "m_tileManager"); }
        }

        private TileSet Pending
        {
            get { return Get<TileSet>(Tiles, "m_pendingSet"); }
        }

        private static T[] Found<T>() where T : Object
        {
            // FindObjectsOfType returns only active loaded objects, so deactivated pickups are not
            // counted.
            return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        [Fact]
        public void ARunLoadsTheFirstSectionOneTileAtATimeMirroredWithGroundsAndBounds()
        {
            BuildScene();
            List<GameObject> loaded = new List<GameObject>();
            GameEventManager.Instance.LevelTileLoaded += loaded.Add;
            HangarController.Instance.StartRun();
            // Runs up to 300 frames until the game reaches Run, asserting that no frame raises
            // LevelTileLoaded more than once.
            for (int i = 0; i < 300 && m_game.State != Game.GameState.Run; i++)
            {
                int before = loaded.Count;
                Frames(1);
                Assert.True(loaded.Count - before <= 1);
            }

            Assert.Equal(Game.GameState.Run, m_game.State);
            Assert.True(m_level.HasLoadedFirstSection);
            Assert.Equal(1, m_setsLoaded);
            TileSet set = Tiles.ActiveSet;
            int rows = m_level.ActiveSetMetaData.Rows;
            // The active set is full once its next free row equals the section's row count.
            Assert.Equal(rows, set.FreeRow);
            for (int i = 1; i < loaded.Count; i++)
            {
                Vector3 a = loaded[i - 1].transform.localPosition, b = loaded[i].transform.localPosition;
                Assert.True(a.z < b.z || (a.z == b.z && a.x < b.x));
            }
            int covered = 0;
            for (int y = 0; y < rows; y++)
            {
                for (int x = 0; x < 2; x++)
                {
                    // Columns 2 and 3 mirror columns 0 and 1 4000 units further in x, e.g. a tile
                    // at x 0 has its clone at x 4000.
                    Tile tile = set.GetTile(x, y), clone = set.GetTile(x + 2, y);
                    Assert.Equal(tile.GetRoot().transform.localPosition.x + 4000f, clone.GetRoot().transform.localPosition.x);
                    // An unloaded tile shares the root of the tile below it, so it is counted as
                    // covered and its position checks are skipped.
                    if (!tile.m_loaded)
                    {
                        covered++;
                        Assert.Same(set.GetTile(x, y - 1).GetRoot(), tile.GetRoot());
                        continue;
                    }
                    // Loaded tile roots sit 2000 units apart in z by row.
                    Assert.Equal(y * 2000f, tile.m_root.transform.localPosition.z);
                    // Row 0 takes the Start group, the last row End and the rest Level; with 4
                    // rows that is Start, Level, Level, End.
                    TileManager.TileType type = y == 0 ? TileManager.TileType.Start : y == rows - 1 ? TileManager.TileType.End : TileManager.TileType.Level;
                    Assert.Same(set.GetGroupGameObject(type).transform, tile.m_root.transform.parent);
                    Assert.NotNull(tile.m_root.GetComponent<TileBounds>());
                    // Children tagged Temporary are the grounds and must lie in order at z 0,
                    // 2000, 4000 and so on within the tile.
                    Transform[] grounds = Enumerable.Range(0, tile.m_root.transform.childCount).Select(tile.m_root.transform.GetChild)
                        .Where(c => c.gameObject.CompareTag("Temporary")).ToArray();
                    Assert.Equal(Enumerable.Range(0, grounds.Length).Select(i => i * 2000f), grounds.Select(g => g.localPosition.z));
                }
            }
            Assert.True(covered > 0);
            // Only the two loaded columns raise events, one per row except covered ones, e.g. 5
            // rows with 2 covered tiles gives 10 - 2 = 8.
            Assert.Equal(2 * rows - covered, loaded.Count);
            GameObject rocks = Get<GameObject>(m_level, "m_doodadParent").transform.GetChild(0).gameObject;
            Assert.Equal(6, rocks.transform.childCount);
        }

        [Fact]
        public void PowerUpsShowOnEveryTilesPerPowerUpRowWithTheSamePicksForTheSameSection()
        {
            BuildScene();
            // Records row, column and the first active power-up's name for each loaded tile whose
            // Powerups group is shown, asserting on the way which rows show it and how many groups
            // are active.
            Func<List<string>> picks = () =>
            {
                List<string> shown = new List<string>();
                for (int y = 0; y < m_level.ActiveSetMetaData.Rows; y++)
                {
                    for (int x = 0; x < 4; x++)
                    {
                        Tile tile = Tiles.ActiveSet.GetTile(x, y);
                        if (!tile.m_loaded)
                        {
                            continue;
                        }
                        Transform powerups = tile.m_root.transform.FindChild("Powerups");
                        // Only rows divisible by TilesPerPowerUp show power-ups; with 3 that is
                        // rows 0, 3, 6 and so on, on all four columns.
                        Assert.Equal(y % m_level.TilesPerPowerUp == 0, powerups.gameObject.activeSelf);
                        if (powerups.gameObject.activeSelf)
                        {
                            List<Transform> active = Enumerable.Range(0, 3).Select(powerups.GetChild).Where(c => c.gameObject.activeSelf).ToList();
                            Assert.Equal(m_level.PowerUpGroupsActivated, active.Count);
                            shown.Add(y + ":" + x + ":" + active[0].name);
                        }
                    }
                }
                return shown;
            };
            StartLevel(0);
            List<string> first = picks();
            StartLevel(0);
            // Building the same section again must give identical picks; NotEmpty keeps two empty
            // lists from passing.
            Assert.Equal(first, picks());
            Assert.NotEmpty(first);
        }

        [Fact]
        public void PremiumShardsReplaceCoinsFromTheSecondSectionOnAndEachIsCollectedOnce()
        {
            BuildScene();
            StartLevel(0);
            // With no sections skipped, the first section places no premium shards.
            Assert.Empty(Found<PremiumPickUp>());

            StartLevel(1);
            PremiumManager premium = Singleton<PremiumManager>.Instance;
            int shards = premium.NumberOfShardsPerZone;
            PremiumPickUp[] placed = Found<PremiumPickUp>();
            // Each shard index from 0 to NumberOfShardsPerZone - 1 must appear exactly twice; with
            // 3 shards the sorted indices are 0, 0, 1, 1, 2, 2.
            Assert.Equal(Enumerable.Range(0, shards).SelectMany(i => new[] { i, i }), placed.Select(p => p.PickupIndex).OrderBy(i => i));
            int freeRow = Tiles.ActiveSet.FreeRow;
            foreach (PremiumPickUp shard in placed)
            {
                // Shards keep off the first row and the last two: with FreeRow 6 their z lies
                // between 2000 and 8000, and each hangs directly under a tile root carrying
                // TileBounds.
                Assert.InRange(shard.transform.position.z, 2000f, (freeRow - 2) * 2000f);
                Assert.NotNull(shard.transform.parent.GetComponent<TileBounds>());
            }

            // A separate collider tagged PlayerCollider triggers the first shard, and the pickup
            // is recorded for section 2, the section reached with one skip.
            Collider ship = Make<Collider>("ShipCollider");
            ship.gameObject.tag = "PlayerCollider";
            EngineHost.SendTrigger(placed[0].GetComponent<Collider>(), ship);
            Assert.Equal(1, premium.NumberShardsCollectedInSection(2));
            StartLevel(1);
            // Rebuilding the same section leaves out both copies of the collected index, e.g. 3
            // shards give 4 instead of 6.
            Assert.Equal(2 * (shards - 1), Found<PremiumPickUp>().Length);
        }

        [Fact]
        public void TheShipReachingThePendingSetActivatesItShiftsTheWorldBackAndLoadsTheNextSection()
        {
            BuildScene();
            StartLevel(0);
            int sectionReached = 0;
            GameEventManager.Instance.SectionReached += s => sectionReached = s;
            Transform ship = Ship.Instance.transform;
            int freeRow = Tiles.ActiveSet.FreeRow;
            TileSet active = Tiles.ActiveSet, pending = Pending;
            // The pending set starts right after the active set's filled rows: FreeRow 5 puts its
            // root at z 10000.
            Assert.Equal(2000f * freeRow, pending.Root.transform.position.z);

            // At x 1000, z 2500 the ship falls on column 2 of row 1 of the active set.
            ship.position = new Vector3(1000f, 0f, 2500f);
            Vector3 offset;
            Assert.Same(Tiles.ActiveSet.GetTile(2, 1), Tiles.GetCurrentTile(out offset));
            Assert.Equal(new Vector3(-1000f, 0f, 500f), offset);
            Wrap(TileWrapTrigger.WrapSide.RIGHT);
            // After a right wrap, x 2000 at 500 units before the pending root's z already resolves
            // to the pending set's tile (2, 0).
            ship.position = new Vector3(2000f, 0f, 2000f * freeRow - 500f);
            Assert.Same(pending.GetTile(2, 0), Tiles.GetCurrentTile(out offset));

            // One frame handles the crossing: section 2 is reached, the sets swap roles, the old
            // active set is unloaded for reuse as pending, and the world shifts back so the new
            // active root is at z 0. The ship's z of 2000 * FreeRow - 500 becomes -500 and its x
            // drops from 2000 to 0.
            Frames(1);
            Assert.Equal(2, m_level.CurrentSection);
            Assert.Equal(2, sectionReached);
            Assert.Equal(new Vector3(0f, 0f, -500f), ship.position);
            Assert.Same(pending, Tiles.ActiveSet);
            Assert.Same(active, Pending);
            Assert.False(active.GetTile(0, 0).m_loaded);
            Assert.Equal(0f, pending.Root.transform.position.z);
            // Once the next set is ready, the recycled set sits at z 2000 * FreeRow behind the new
            // active set, whose row 0 columns lie at x -2000, 0, 2000 and 4000.
            WaitForSet();
            Assert.Equal(m_level.ActiveSetMetaData.Rows, pending.FreeRow);
            Assert.Equal(2000f * pending.FreeRow, Pending.Root.transform.position.z);
            Assert.Equal(new[] { -2000f, 0f, 2000f, 4000f }, Enumerable.Range(0, 4).Select(x => pending.GetTile(x, 0).m_root.transform.position.x));
        }

        [Fact]
        public void ARetryStartsAtTheSectionReached()
        {
            BuildScene();
            // The first section loads, the ship is moved to the pending set's start so the next
            // frame reaches section 2, and the following set is awaited before retrying.
            HangarController.Instance.StartRun();
            WaitForSet();
            Ship.Instance.transform.position = new Vector3(0f, 0f, 2000f * Tiles.ActiveSet.FreeRow);
            Frames(1);
            WaitForSet();
            m_game.RunStatTracker.IncrementRetryCounter(false);
            LevelLoadController.Instance.StartRetry();
            WaitForSet();
            // A retry restarts from the section reached: one section skipped, current section 2,
            // whose metadata is named Glacier in the level data.
            Assert.Equal(1, m_level.SectionsToSkip);
            Assert.Equal(2, m_level.CurrentSection);
            Assert.Equal("Glacier", m_level.ActiveSetMetaData.name);
            Assert.True(m_level.HasLoadedFirstSection);
            // Resetting with no skip returns to section 1 and clears the first-section flag.
            m_level.SectionsToSkip = 0;
            m_level.Reset();
            Assert.Equal(1, m_level.CurrentSection);
            Assert.False(m_level.HasLoadedFirstSection);
        }

        [Fact]
        public void ThePlayerEnteringAWrapTriggerShiftsOneColumnOfBothSetsByFourTiles()
        {
            BuildScene();
            StartLevel(0);
            TileWrapper wrapper = m_level.GetComponentInChildren<TileWrapper>();
            Collider ship = m_game.Ship.GetComponentInChildren<Collider>();
            HashSet<TileSet> shifted = new HashSet<TileSet>();
            GameEventManager.Instance.TileShift += (tile, column, direction) => shifted.Add(tile.m_tileSet);
            Func<int, float> columnX = x => Tiles.ActiveSet.GetTile(x, 0).m_root.transform.position.x;
            float[] start = Enumerable.Range(0, 4).Select(columnX).ToArray();

            // A right wrap raises the column offset to 1, moves the wrapper to x 2000 and moves
            // column 0 of both sets 8000 units, four 2000-unit tiles, to the far right.
            Wrap(TileWrapTrigger.WrapSide.RIGHT);
            Assert.Equal(1, wrapper.ColumnOffset);
            Assert.Equal(2000f, wrapper.transform.position.x);
            Assert.Equal(new[] { start[0] + 8000f, start[1], start[2], start[3] }, Enumerable.Range(0, 4).Select(columnX));
            Assert.Equal(new HashSet<TileSet> { Tiles.ActiveSet, Pending }, shifted);
            // Two left wraps undo that and then move column 3 8000 units left, leaving offset -1.
            Wrap(TileWrapTrigger.WrapSide.LEFT);
            Wrap(TileWrapTrigger.WrapSide.LEFT);
            Assert.Equal(-1, wrapper.ColumnOffset);
            Assert.Equal(new[] { start[0], start[1], start[2], start[3] - 8000f }, Enumerable.Range(0, 4).Select(columnX));

            List<string> log = new List<string>();
            EngineHost.LogMessage += log.Add;
            // A collider off the Ship layer only logs the layer message, and an untagged one on
            // the Ship layer is ignored without a log; neither changes the offset.
            ship.gameObject.layer = 0;
            Wrap(TileWrapTrigger.WrapSide.LEFT);
            ship.gameObject.tag = "Untagged";
            ship.gameObject.layer = LayerMask.NameToLayer("Ship");
            Wrap(TileWrapTrigger.WrapSide.LEFT);
            Assert.Equal(-1, wrapper.ColumnOffset);
            Assert.Single(log, m => m.Contains("is not on the ShipTriggerRegion Layer"));
        }

        [Fact]
        public void DoodadsReplaceTheOldOnesWithinTheirRangesTheSameForTheSameSeed()
        {
            LevelGenerator level = Make<LevelGenerator>();
            GameObject parent = new GameObject("Doodads");
            // Section 4 is set before each generation so both draw from the same section, and a
            // frame passes before counting so only the new groups remain, one per doodad entry.
            Func<List<Vector3>> generate = () =>
            {
                level.SetTracker.SetSection(4);
                DoodadGenerator.Generate(level.ActiveSetMetaData, parent, level.SetTracker);
                Frames(1);
                Assert.Equal(level.ActiveSetMetaData.Doodads.Count, parent.transform.childCount);
                // Flattens the doodads of every group into world positions in child order.
                return Enumerable.Range(0, parent.transform.childCount).SelectMany(g =>
                    Enumerable.Range(0, parent.transform.GetChild(g).childCount).Select(parent.transform.GetChild(g).GetChild))
                    .Select(d => d.position).ToList();
            };
            List<Vector3> first = generate();
            DoodadData data = level.ActiveSetMetaData.Doodads[0];
            // The total across all groups is compared with the first entry's Number, and each
            // position must lie within that entry's X and Z ranges.
            Assert.Equal(data.Number, first.Count);
            Assert.All(first, p => Assert.InRange(p.x, data.MinX, data.MaxX));
            Assert.All(first, p => Assert.InRange(p.z, data.MinZ, data.MaxZ));
            Assert.Equal(first, generate());
        }

        [Fact]
        public void ASectionsRandomNumbersDependOnlyOnTheSeedAndTheIndex()
        {
            // Each call seeds a new hash once and then switches sections, so equal values for a
            // section in either order show that a draw depends only on seed and section.
            Func<int, int[], List<float>> draws = (seed, sections) =>
            {
                GameHash hash = new GameHash();
                hash.SetSeed(seed);
                List<float> values = new List<float>();
                foreach (int section in sections)
                {
                    hash.SetSection(section);
                    values.Add(hash.GetRandom().Range(0f, 1f));
                }
                return values;
            };
            List<float> ordered = draws(7, new[] { 1, 2, 3 });
            List<float> reversed = draws(7, new[] { 3, 2, 1 });
            // Reversing the draws for sections 1, 2, 3 must match the draws for 3, 2, 1 element by
            // element; a different seed must change the draw for section 1.
            ordered.Reverse();
            Assert.Equal(ordered, reversed);
            Assert.NotEqual(draws(7, new[] { 1 }), draws(8, new[] { 1 }));
        }

        [Fact]
        public void CoinManagerUpdatesACoinsCacheEffectElseItsMagnetEffect()
        {
            BuildScene();
            Transform ship = m_game.Ship.transform;
            ship.position = Vector3.zero;
            Func<string, CoinPickUp> coin = name =>
            {
                CoinPickUp c = Make<CoinPickUp>(name);
                c.transform.position = new Vector3(0f, 0f, 15000f);
                return c;
            };
            // All three coins start 15000 units ahead of the ship at the origin; cache has both
            // effects, magnet only the magnet effect and idle neither.
            CoinPickUp magnet = coin("Magnet"), cache = coin("Cache"), idle = coin("Idle");
            magnet.MagnetEffectActive = true;
            cache.MagnetEffectActive = true;
            cache.CoinCacheEffectActive = true;
            int picked = 0;
            GameEventManager.Instance.CoinPickedUp += v => picked += v;

            // In one 0.1-second frame the magnet coin moves 400 units closer, while the cache coin
            // closes 20% of its distance, from 15000 to 12000, so the cache effect replaces the
            // magnet one; idle stays put.
            Frames(1, 0.1f);
            Assert.Equal(15000f - 400f, magnet.transform.position.z, 1);
            Assert.Equal(15000f * 0.8f, cache.transform.position.z, 1);
            Assert.Equal(15000f, idle.transform.position.z);
            // Five more frames collect only the cache coin, which is deactivated, and the
            // CoinPickedUp values add up to 1.
            Frames(5, 0.1f);
            Assert.False(cache.gameObject.activeSelf);
            Assert.True(magnet.gameObject.activeSelf);
            Assert.Equal(1, picked);
        }
    }
}
