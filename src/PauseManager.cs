/*
 * Flips a global pause flag and logs its new state.
 */
using MelriLor.Core;

public static class PauseManager
{
    public static bool IsPaused { get; private set; }

    public static void TogglePause()
    {
        IsPaused = !IsPaused;
        Log.Debug("PauseManager | paused: {0}", IsPaused);
    }
}
