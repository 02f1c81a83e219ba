using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// A repository for the Tile Generated from LevelGenerator
/// the TileWrapper contains two TileSets (active and pending)
/// </summary>
public class TileWrapper : MonoBehaviour
{
    private LevelGenerator m_levelGenerator;
    [SerializeField]
    private int m_columnOffset;

    private const int NUMBER_COLUMNS = 4;

    public int ColumnOffset
    {
        get { return m_columnOffset; }
        set { m_columnOffset = value;}
    }

    private void Awake()
    {
        m_levelGenerator = GetComponentInParent<LevelGenerator>();
        ColumnOffset = 0;
    }

    private void Start()
    {
    }

    public void Reset()
    {
        ColumnOffset = 0;
        transform.position = Vector3.zero;
    }

    public void AdjustColumnOffset(int value)
    {
        ColumnOffset += value;
        transform.position = Vector3.right * ColumnOffset * Tile.SIZE;
    }

    /// <summary>
    /// Moving left shifts the column at the far edge, which is offset + 3 wrapped to 0 to 3. Moving
    /// right shifts the column at the offset itself. The wrapper moves one tile width each way.
    /// </summary>
    public void WrapTiles(TileWrapTrigger.WrapSide side)
    {
        if (side == TileWrapTrigger.WrapSide.LEFT)
        {
            //We need to track offsets of the column but because we reset traversal we could have different sized moves
            int column = Normalise((ColumnOffset + NUMBER_COLUMNS - 1));
            transform.Translate(Vector3.left*Tile.SIZE);

            m_levelGenerator.ShiftColumn(column, -1);
            ColumnOffset--;
        }
        else
        {
            int column = Normalise(ColumnOffset);
            transform.Translate(Vector3.right*Tile.SIZE);
            m_levelGenerator.ShiftColumn(column, 1);
            ColumnOffset++;
        }
    }

    private int Normalise(int column)
    {
        // Adding 256 keeps negative offsets positive before %. This holds only while ColumnOffset
        // stays above -256.
        return (column + 256) % NUMBER_COLUMNS;
    }
}
