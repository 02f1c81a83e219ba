using UnityEngine;

/// <summary>
/// What the player presses this frame: the screen (a touch or click) and the module (the second button).
/// </summary>
public class ShipInput
{
    public bool IsScreenDown { get { return Input.GetMouseButtonDown(0); } }
    public bool IsModuleDown { get { return Input.GetMouseButtonDown(1); } }
}
