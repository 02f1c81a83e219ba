// Stand-in for the Unity engine: ParticleSystem (emitted particles are counted, not simulated).
namespace UnityEngine;

public sealed class ParticleSystem : Component
{
    public int particleCount { get; private set; }

    public bool isPlaying { get; private set; }

    public void Emit(int count) => particleCount += count;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
    public void Clear() => particleCount = 0;
}
