namespace UnityEngine.UI
{
    /// <summary>
    /// The game's UI image; effects such as UISlantScrambler drive its material.
    /// </summary>
    public class PPUIImage : Image
    {
    }
}
