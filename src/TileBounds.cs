using UnityEngine;

/// <summary>
/// The ground area a loaded tile covers: one tile square per ground prefab placed in it (at least one),
/// running forward from the tile's origin.
/// </summary>
public class TileBounds : MonoBehaviour
{
    private Bounds m_bounds;

    public void SetupTile()
    {
        int rows = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.CompareTag("Temporary"))
            {
                rows++;
            }
        }
        rows = Mathf.Max(1, rows);
        Vector3 centre = transform.position + new Vector3(0f, 0f, (rows - 1) * Tile.SIZE * 0.5f);
        m_bounds = new Bounds(centre, new Vector3(Tile.SIZE, 0f, rows * Tile.SIZE));
    }
}
