namespace MelriLor.Core
{
    /// <summary>
    /// Device parameters, set by the platform layer at launch.
    /// </summary>
    public static class Parameters
    {
        public static bool IsTablet { get; set; }
    }
}
