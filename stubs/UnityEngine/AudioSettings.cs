// Stand-in for the Unity engine: AudioSettings (the DSP clock advances with EngineHost.Frame, unscaled).
namespace UnityEngine;

public sealed class AudioSettings
{
    internal static double s_dspTime;

    public static double dspTime => s_dspTime;
    public static int outputSampleRate => 48000;
}
