namespace Audio
{
    /// <summary>
    /// How a clip finds its channel: a free one, or else the longest-playing channel it may replace.
    /// </summary>
    public enum AudioChannelSelection
    {
        FreeOrOldest,
        FreeOnly
    }
}
