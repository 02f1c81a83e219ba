// Stand-in for the Unity engine: AudioMixerGroup.
namespace UnityEngine.Audio;

public class AudioMixerGroup : Object
{
}
