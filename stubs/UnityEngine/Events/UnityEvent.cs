// Stand-in for the Unity engine: UnityEvent.
using System;

namespace UnityEngine.Events;

/// <summary>
/// Only runtime listeners exist here; Unity's UnityEvent also calls persistent listeners set in the
/// inspector.
/// </summary>
[Serializable]
public class UnityEvent : UnityEventBase
{
    public UnityEvent()
    {
    }

    public void AddListener(UnityAction call) => Listeners.Add(call);
    public void RemoveListener(UnityAction call) => Remove(call);

    public void Invoke()
    {
        foreach (Delegate call in Listeners.ToArray())
        {
            ((UnityAction)call)();
        }
    }
}
