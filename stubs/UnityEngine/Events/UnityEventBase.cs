// Stand-in for the Unity engine: UnityEventBase, the listener list of a UnityEvent (runtime listeners are not copied by Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

[Serializable]
public abstract class UnityEventBase
{
    [NonSerialized] internal List<Delegate> m_listeners = new List<Delegate>();

    public int listenerCount => Listeners.Count;

    internal List<Delegate> Listeners => m_listeners ?? (m_listeners = new List<Delegate>());

    public void RemoveAllListeners() => Listeners.Clear();

    internal void Remove(Delegate call)
    {
        int index = Listeners.FindLastIndex(d => d.Equals(call));
        if (index >= 0)
        {
            Listeners.RemoveAt(index);
        }
    }
}
