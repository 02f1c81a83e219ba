namespace Audio
{
    /// <summary>
    /// A playing audio event as callers see it.
    /// </summary>
    public interface IPlayingAudioEvent
    {
        void Stop(bool immediate);
    }
}
