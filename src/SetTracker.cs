using System.Collections.Generic;

/// <summary>
/// Which section of the level is being played (counted from 1) and its set; the section's random
/// numbers come from the level seed and the section index.
/// </summary>
public class SetTracker
{
    private GameHash m_hash = new GameHash();
    private List<SetMetaData> m_sets;

    public SetTracker(List<SetMetaData> sets, int seed)
    {
        m_sets = sets;
        m_hash.SetSeed(seed);
        SetSection(1);
    }

    public GameRandom Random
    {
        get { return m_hash.GetRandom(); }
    }

    public int CurrentIndex { get; private set; }

    /// <summary>
    /// The sets follow one another in the data's order and start again after the last.
    /// </summary>
    public SetMetaData CurrentSet
    {
        get { return m_sets[(CurrentIndex - 1) % m_sets.Count]; }
    }

    public void SetSection(int index)
    {
        CurrentIndex = index;
        m_hash.SetSection(index);
    }
}
