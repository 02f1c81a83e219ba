// Stand-in for the Unity engine: runs the coroutines of all MonoBehaviours at their points in the frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

internal static class CoroutineScheduler
{
    private static readonly List<Coroutine> s_running = new List<Coroutine>();

    internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine == null)
        {
            return null;
        }
        if (!owner.gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
            return null;
        }
        Coroutine coroutine = new Coroutine(owner, routine);
        s_running.Add(coroutine);
        coroutine.Advance();
        if (coroutine.m_done)
        {
            s_running.Remove(coroutine);
        }
        return coroutine;
    }

    internal static void Stop(MonoBehaviour owner, IEnumerator routine)
    {
        foreach (Coroutine coroutine in s_running)
        {
            if (coroutine.m_owner == owner && coroutine.m_root == routine)
            {
                coroutine.m_done = true;
            }
        }
    }

    internal static void StopAll(Component owner)
    {
        foreach (Coroutine coroutine in s_running)
        {
            if (ReferenceEquals(coroutine.m_owner, owner))
            {
                coroutine.m_done = true;
            }
        }
    }

    internal static void ResumeWaiting(Coroutine finished)
    {
        foreach (Coroutine coroutine in s_running.ToArray())
        {
            if (!coroutine.m_done && coroutine.m_waitCoroutine == finished)
            {
                coroutine.Advance();
            }
        }
    }

    internal static void ResumeUpdate()
    {
        foreach (Coroutine coroutine in s_running.ToArray())
        {
            if (coroutine.ReadyInUpdate())
            {
                coroutine.Advance();
            }
        }
        s_running.RemoveAll(c => c.m_done);
    }

    internal static void ResumeEndOfFrame()
    {
        foreach (Coroutine coroutine in s_running.ToArray())
        {
            if (!coroutine.m_done && coroutine.m_waitEndOfFrame)
            {
                coroutine.Advance();
            }
        }
        s_running.RemoveAll(c => c.m_done);
    }

    internal static void Clear()
    {
        foreach (Coroutine coroutine in s_running)
        {
            coroutine.m_done = true;
        }
        s_running.Clear();
    }
}
