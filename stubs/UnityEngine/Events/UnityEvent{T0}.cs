// Stand-in for the Unity engine: UnityEvent<T0>.
using System;

namespace UnityEngine.Events;

[Serializable]
public class UnityEvent<T0> : UnityEventBase
{
    public UnityEvent()
    {
    }

    public void AddListener(UnityAction<T0> call) => Listeners.Add(call);
    public void RemoveListener(UnityAction<T0> call) => Remove(call);

    public void Invoke(T0 arg0)
    {
        // Calls only runtime listeners; Unity's version also calls persistent ones set in the
        // inspector.
        foreach (Delegate call in Listeners.ToArray())
        {
            ((UnityAction<T0>)call)(arg0);
        }
    }
}
