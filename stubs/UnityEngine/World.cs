// Stand-in for the Unity engine: the loaded objects, their activation and destruction, and frame-wide message calls.
using System;
using System.Collections.Generic;

namespace UnityEngine;

internal static class World
{
    internal static readonly List<GameObject> Objects = new List<GameObject>();
    private static readonly List<MonoBehaviour> s_pendingStarts = new List<MonoBehaviour>();
    private static readonly List<KeyValuePair<Object, double>> s_destroyQueue = new List<KeyValuePair<Object, double>>();

    internal static void Reconcile(GameObject go)
    {
        foreach (Component component in go.m_components.ToArray())
        {
            ReconcileComponent(component);
        }
        if (!go.activeInHierarchy)
        {
            go.m_components.ForEach(CoroutineScheduler.StopAll);
        }
        foreach (Transform child in go.m_transform.m_children.ToArray())
        {
            if (child.m_gameObject.m_activeSelf && !child.m_destroyed)
            {
                Reconcile(child.m_gameObject);
            }
        }
    }

    internal static void ReconcileComponent(Component component)
    {
        GameObject go = component.m_gameObject;
        if (component.m_destroyed || go == null || go.m_destroying)
        {
            return;
        }
        if (go.activeInHierarchy && !component.m_awakened)
        {
            component.m_awakened = true;
            if (component is MonoBehaviour)
            {
                Messages.Send(component, "Awake");
            }
        }
        Behaviour behaviour = component as Behaviour;
        if (behaviour == null || component.m_destroyed)
        {
            return;
        }
        if (go.activeInHierarchy && behaviour.m_enabled && !behaviour.m_enableCalled)
        {
            behaviour.m_enableCalled = true;
            if (behaviour is MonoBehaviour script)
            {
                if (!script.m_started && !script.m_startQueued)
                {
                    script.m_startQueued = true;
                    s_pendingStarts.Add(script);
                }
                Messages.Send(script, "OnEnable");
            }
        }
        else if (!(go.activeInHierarchy && behaviour.m_enabled))
        {
            Disable(component);
        }
    }

    private static void Disable(Component component)
    {
        if (component is Behaviour behaviour && behaviour.m_enableCalled)
        {
            behaviour.m_enableCalled = false;
            if (behaviour is MonoBehaviour)
            {
                Messages.Send(behaviour, "OnDisable");
            }
        }
    }

    internal static void RunPendingStarts()
    {
        while (s_pendingStarts.Count > 0)
        {
            MonoBehaviour[] batch = s_pendingStarts.ToArray();
            s_pendingStarts.Clear();
            foreach (MonoBehaviour script in batch)
            {
                script.m_startQueued = false;
                if (!script.m_started && script.isActiveAndEnabled)
                {
                    script.m_started = true;
                    Messages.Send(script, "Start");
                }
            }
        }
    }

    internal static void ForEachScript(Action<MonoBehaviour> action)
    {
        foreach (GameObject go in Objects.ToArray())
        {
            foreach (Component component in go.m_components.ToArray())
            {
                if (component is MonoBehaviour script && !script.m_destroyed && go.activeInHierarchy)
                {
                    action(script);
                }
            }
        }
    }

    internal static void Broadcast(string message)
    {
        ForEachScript(script =>
        {
            if (script.m_started && script.m_enableCalled && Messages.Has(script, message))
            {
                Messages.Send(script, message);
            }
        });
    }

    internal static void QueueDestroy(Object obj, float delay) => s_destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_time + delay));

    internal static void ProcessDestroyQueue()
    {
        Predicate<KeyValuePair<Object, double>> due = e => e.Value <= Time.s_time + 1e-5;
        while (s_destroyQueue.Exists(due))
        {
            List<KeyValuePair<Object, double>> batch = s_destroyQueue.FindAll(due);
            s_destroyQueue.RemoveAll(due);
            foreach (KeyValuePair<Object, double> entry in batch)
            {
                if (!Object.IsNull(entry.Key))
                {
                    DestroyNow(entry.Key);
                }
            }
        }
    }

    internal static void DestroyNow(Object obj)
    {
        if (obj is GameObject go)
        {
            DestroyGameObject(go);
        }
        else if (obj is Transform)
        {
            Debug.LogError("Destroying the transform component is not allowed.");
        }
        else if (obj is Component component)
        {
            Disable(component);
            CoroutineScheduler.StopAll(component);
            if (component is MonoBehaviour && component.m_awakened)
            {
                Messages.Send(component, "OnDestroy");
            }
            component.m_destroyed = true;
            component.m_gameObject?.m_components.Remove(component);
        }
        else if (obj is ScriptableObject asset)
        {
            if (asset.m_enableCalled)
            {
                asset.m_enableCalled = false;
                Messages.Send(asset, "OnDisable");
            }
            Messages.Send(asset, "OnDestroy");
            asset.m_destroyed = true;
        }
        else
        {
            obj.m_destroyed = true;
        }
    }

    private static void DestroyGameObject(GameObject root)
    {
        if (root.m_destroying || root.m_destroyed)
        {
            return;
        }
        List<GameObject> all = new List<GameObject>();
        Collect(root, all);
        all.ForEach(go => go.m_destroying = true);
        foreach (GameObject go in all)
        {
            go.m_components.ToArray().ForEach(Disable);
            go.m_components.ForEach(CoroutineScheduler.StopAll);
        }
        foreach (GameObject go in all)
        {
            foreach (Component component in go.m_components.ToArray())
            {
                if (component is MonoBehaviour && component.m_awakened && !component.m_destroyed)
                {
                    Messages.Send(component, "OnDestroy");
                }
                component.m_destroyed = true;
            }
        }
        root.m_transform.m_parent?.m_children.Remove(root.m_transform);
        root.m_transform.m_parent = null;
        foreach (GameObject go in all)
        {
            go.m_destroyed = true;
            Objects.Remove(go);
        }
    }

    private static void ForEach<T>(this T[] items, Action<T> action) => Array.ForEach(items, action);

    private static void Collect(GameObject go, List<GameObject> all)
    {
        all.Add(go);
        foreach (Transform child in go.m_transform.m_children)
        {
            Collect(child.m_gameObject, all);
        }
    }

    internal static void DestroyScene()
    {
        foreach (GameObject go in Objects.ToArray())
        {
            if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_dontDestroyOnLoad)
            {
                DestroyGameObject(go);
            }
        }
    }

    internal static void Clear()
    {
        // As Unity ends play: every object is disabled and destroyed (OnDisable, OnDestroy) before the world empties.
        foreach (GameObject go in Objects.ToArray())
        {
            if (go.m_transform.m_parent == null)
            {
                DestroyGameObject(go);
            }
        }
        foreach (GameObject go in Objects)
        {
            go.m_destroyed = true;
            go.m_components.ForEach(c => c.m_destroyed = true);
        }
        Objects.Clear();
        s_pendingStarts.Clear();
        s_destroyQueue.Clear();
    }
}
