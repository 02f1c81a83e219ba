// Stand-in for the Unity engine: Coroutine, a running IEnumerator stack owned by a MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour m_owner;
    internal readonly IEnumerator m_root;
    internal bool m_done;
    private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
    private int m_yieldFrame;
    private double m_waitUntil;
    internal Coroutine m_waitCoroutine;
    private AsyncOperation m_waitOperation;
    internal bool m_waitEndOfFrame;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        m_owner = owner;
        m_root = routine;
        m_stack.Push(routine);
    }

    internal bool ReadyInUpdate()
    {
        if (m_done || m_waitEndOfFrame)
        {
            return false;
        }
        if (m_waitCoroutine != null)
        {
            return m_waitCoroutine.m_done;
        }
        if (Time.frameCount <= m_yieldFrame)
        {
            return false;
        }
        if (m_waitOperation != null)
        {
            return m_waitOperation.isDone;
        }
        return Time.s_time + 1e-5 >= m_waitUntil;
    }

    internal void Advance()
    {
        m_waitEndOfFrame = false;
        m_waitCoroutine = null;
        m_waitOperation = null;
        m_waitUntil = 0;
        while (!m_done)
        {
            if (Object.IsNull(m_owner) || !m_owner.gameObject.activeInHierarchy)
            {
                m_done = true;
                return;
            }
            IEnumerator top = m_stack.Peek();
            bool more;
            try
            {
                more = top.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                m_done = true;
                return;
            }
            if (m_done)
            {
                return;
            }
            if (!more)
            {
                m_stack.Pop();
                if (m_stack.Count == 0)
                {
                    m_done = true;
                    CoroutineScheduler.ResumeWaiting(this);
                    return;
                }
                continue;
            }
            object current = top.Current;
            m_yieldFrame = Time.frameCount;
            if (current is IEnumerator nested)
            {
                m_stack.Push(nested);
                continue;
            }
            if (current is Coroutine other)
            {
                if (other.m_done)
                {
                    continue;
                }
                m_waitCoroutine = other;
            }
            else if (current is WaitForSeconds wait)
            {
                m_waitUntil = Time.s_time + wait.m_seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                m_waitEndOfFrame = true;
            }
            else if (current is AsyncOperation operation)
            {
                m_waitOperation = operation;
            }
            return;
        }
    }
}
