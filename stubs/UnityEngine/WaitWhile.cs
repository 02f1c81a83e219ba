// Stand-in for the Unity engine: WaitWhile.
using System;

namespace UnityEngine;

public sealed class WaitWhile : CustomYieldInstruction
{
    private readonly Func<bool> m_predicate;

    public WaitWhile(Func<bool> predicate)
    {
        m_predicate = predicate;
    }

    public override bool keepWaiting => m_predicate();
}
