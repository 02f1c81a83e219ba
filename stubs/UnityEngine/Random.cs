// Stand-in for the Unity engine: Random, backed by a seedable System.Random.
namespace UnityEngine;

public static class Random
{
    internal const int DefaultSeed = 12345;

    private static System.Random s_random = new System.Random(DefaultSeed);

    public static int seed { get; private set; } = DefaultSeed;

    /// <summary>
    /// Never returns 1 here, since NextDouble excludes it; Unity's value includes 1.
    /// </summary>
    public static float value => (float)s_random.NextDouble();

    public static void InitState(int seed)
    {
        Random.seed = seed;
        s_random = new System.Random(seed);
    }

    public static float Range(float minInclusive, float maxInclusive) => minInclusive + value * (maxInclusive - minInclusive);
    public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : s_random.Next(minInclusive, maxExclusive);
}
