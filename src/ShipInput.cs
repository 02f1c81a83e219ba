/// <summary>
/// What the player holds down, as the run screen's touch areas and controllers report it.
/// </summary>
public class ShipInput
{
    public bool IsScreenDown { get; set; }
    public bool IsModuleDown { get; set; }
}
