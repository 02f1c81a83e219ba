// Stand-in for the Unity engine: Random, backed by a seedable System.Random.
namespace UnityEngine;

public static class Random
{
    internal const int DefaultSeed = 12345;

    private static System.Random s_random = new System.Random(DefaultSeed);
    private static int s_seed = DefaultSeed;

    public static int seed
    {
        get { return s_seed; }
        set { InitState(value); }
    }

    public static float value => (float)s_random.NextDouble();

    public static void InitState(int seed)
    {
        s_seed = seed;
        s_random = new System.Random(seed);
    }

    public static float Range(float minInclusive, float maxInclusive)
    {
        return minInclusive + (float)s_random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static int Range(int minInclusive, int maxExclusive)
    {
        if (maxExclusive <= minInclusive)
        {
            return minInclusive;
        }
        return s_random.Next(minInclusive, maxExclusive);
    }

    public static Vector2 insideUnitCircle
    {
        get
        {
            float angle = Range(0f, Mathf.PI * 2f);
            float radius = Mathf.Sqrt(value);
            return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
        }
    }

    public static Vector3 onUnitSphere
    {
        get
        {
            float zc = Range(-1f, 1f);
            float angle = Range(0f, Mathf.PI * 2f);
            float r = Mathf.Sqrt(1f - zc * zc);
            return new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), zc);
        }
    }

    public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);
}
