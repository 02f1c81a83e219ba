/*
 * Wraps System.Random so callers can reseed it; both Range overloads draw from the same sequence.
 */
using System;

public  class GameRandom
{	
    Random m_random;
    
    public GameRandom()
    {
        m_random = new Random();
    }
    
    public void SetSeed(int seed)
    {
        m_random = new Random(seed);
    }
    
    /// <summary>
    /// The minimum is inclusive and the maximum exclusive: a NextDouble of 0.25 with min 2 and max
    /// 6 gives 3.
    /// </summary>
    public float Range(float min, float max)
    {
        float value = (float)m_random.NextDouble();

        value = value * (max - min) + min;

        return value;
    }

    /// <summary>
    /// The maximum is exclusive, as in Random.Next: Range(0, 3) yields 0, 1 or 2.
    /// </summary>
    public int Range(int min, int max)
    {
        return m_random.Next(min, max);
    }
}
