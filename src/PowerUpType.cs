/// <summary>
/// Power-up kinds, Cannonball from 0; Invalid (-1) marks no power-up.
/// </summary>
public enum PowerUpType
{
    Invalid = -1,
    Cannonball,
    Magnet,
    Shield,
}
