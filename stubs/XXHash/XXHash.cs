// Stand-in for the asset-store XXHash plugin: hands on to System.IO.Hashing's XxHash32.
using System;
using System.IO.Hashing;

public class XXHash
{
    private readonly int m_seed;

    public XXHash(int seed)
    {
        m_seed = seed;
    }

    public uint GetHash(int buf)
    {
        return XxHash32.HashToUInt32(BitConverter.GetBytes(buf), m_seed);
    }
}
