/// <summary>Whether the game runs on a TV device; the host sets it from the platform at start.</summary>
public static class TVDetector
{
    public static bool IsTV { get; set; }
}
