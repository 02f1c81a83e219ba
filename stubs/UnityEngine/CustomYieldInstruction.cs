// Stand-in for the Unity engine: CustomYieldInstruction (a coroutine step that waits while keepWaiting).
using System.Collections;

namespace UnityEngine;

public abstract class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }

    public object Current => null;
    public bool MoveNext() => keepWaiting;

    public virtual void Reset()
    {
    }
}
