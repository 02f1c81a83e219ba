namespace MelriLor.PCubed
{
    /// <summary>A summary of one copy of the player's save, shown when copies disagree.</summary>
    public class ConflictedCloudSave
    {
        public int Level;
        public int SoftCurrency;
        public int HardCurrency;
        public int GameCount;
    }
}
