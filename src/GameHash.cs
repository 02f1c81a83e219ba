/*
 * Produces deterministic hash values from an XXHash seeded by SetSeed, and for each section
 * reseeds one shared GameRandom from the hash of the section index. Changing the seed does not
 * reseed the random, so GetRandom keeps its old sequence until the next SetSection.
 */
using System;
using UnityEngine;

public  class GameHash
{	
    private XXHash m_hash;
    private GameRandom m_gameRandom;
    private int m_sectionIndex = 0;
    
    public GameHash()
    {
        m_hash = new XXHash(0);
        m_gameRandom = new GameRandom();
    }
    
    public void SetSeed(int seed)
    {
        m_hash = new XXHash(seed);
    }
    
    public void SetSection(int sectionIndex)
    {
        m_sectionIndex = sectionIndex;
        
        UInt32 value = m_hash.GetHash(m_sectionIndex);
        // The unsigned hash is cast to int, so hashes above int.MaxValue become negative seeds.
        m_gameRandom.SetSeed((int)value);
    }
    
    public UInt32 Value(int data)
    {
        return m_hash.GetHash(data);
    }
    
    public GameRandom GetRandom()
    {
        return m_gameRandom;
    }
}
