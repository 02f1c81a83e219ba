using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scatters each doodad type across a track section. Later copies are spread out by best-of-five
/// sampling against the positions already placed.
/// </summary>
public static class DoodadGenerator {
    private struct Placement {
		public Vector3 position;
		public float score;
	}

	public static void Generate(SetMetaData metaData, GameObject parent, SetTracker setTracker) {
		if (parent == null) {
			Debug.LogError("No doodad parent set on LevelGenerator.");
			return;
		}

		// Destroy all current doodads
		for (int i=0; i<parent.transform.childCount; ++i) {
			// Object.Destroy is deferred to the end of the frame, so childCount and the child
			// indices stay stable during this loop.
			Object.Destroy(parent.transform.GetChild(i).gameObject);
		}

		// Generate Doodads for level segment
		GameRandom random = setTracker.Random;
		List<DoodadData> doodadList = metaData.Doodads;
		foreach (DoodadData doodad in doodadList) {
			if (doodad.DoodadPrefab == null)
				continue;

			List<Vector3> positions = new List<Vector3>(doodad.Number);
			GameObject grouping = new GameObject(doodad.name);
			grouping.transform.SetParent(parent.transform);

			for (int i=0; i<doodad.Number; ++i) {
				// Generate position
				Vector3 pos = Vector3.zero;
				if (i == 0) {
					// The first position has no competition - random!
					pos = GeneratePosition(random, doodad);
				}
				else {
					// Attempt to generate a bunch of positions and take the one that is
					// furthest from the other pigeons (i.e. the one with the highest score).
					Placement chosen = new Placement();
					for (int j=0; j<5; ++j) {
						Vector3 trial = GeneratePosition(random, doodad);
						// This acts as infinity. It is always lowered, because at least one
						// position already exists when i > 0.
						float trialScore = 1000000;
						foreach (Vector3 otherPigeon in positions) {
							// A trial's score is its distance to the nearest doodad already
							// placed. The trial with the highest score wins.
							trialScore = Mathf.Min(Vector3.Distance(otherPigeon, trial), trialScore);
						}
						if (trialScore > chosen.score) {
							chosen.position = trial;
							chosen.score = trialScore;
						}
					}
					pos = chosen.position;
				}

				// Create Doodad
				GameObject go = CreateObjectAtPosition(doodad, pos, random);

				// Set as child of segment
				go.transform.SetParent(grouping.transform, true);

				positions.Add(pos);
			}
		}
	}

	static Vector3 GeneratePosition(GameRandom random, DoodadData data) {
		Vector3 position;
		position.x = random.Range(data.MinX, data.MaxX);
		position.y = random.Range(data.MinY, data.MaxY);
		position.z = random.Range(data.MinZ, data.MaxZ);
		return position;
	}

	static GameObject CreateObjectAtPosition(DoodadData data, Vector3 position, GameRandom random) {
		Vector3 rot = Vector3.zero;
		rot.x = random.Range(data.RotationMin.x, data.RotationMax.x);
		rot.y = random.Range(data.RotationMin.y, data.RotationMax.y);
		rot.z = random.Range(data.RotationMin.z, data.RotationMax.z);
		Quaternion quat = Quaternion.Euler(rot);
		GameObject go = Object.Instantiate(data.DoodadPrefab, position, quat) as GameObject;
		return go;
	}
}
