// Stand-in for the Unity engine: MonoBehaviour, the base of game scripts (messages are found by name, see Messages).
using System.Collections;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    [System.NonSerialized] internal bool m_started;
    [System.NonSerialized] internal bool m_startQueued;

    public Coroutine StartCoroutine(IEnumerator routine) => CoroutineScheduler.Start(this, routine);
    public void StopCoroutine(IEnumerator routine) => CoroutineScheduler.Stop(this, routine);

    public void StopCoroutine(Coroutine routine)
    {
        if (routine != null)
        {
            routine.m_done = true;
        }
    }

    public void StopAllCoroutines() => CoroutineScheduler.StopAll(this);
    public static void print(object message) => Debug.Log(message);
}
