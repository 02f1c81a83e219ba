// Stand-in for the Unity engine: the loaded objects, their activation and destruction, and frame-wide message calls.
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
            StopCoroutines(go);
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
        bool active = go.activeInHierarchy;
        if (active && !component.m_awakened)
        {
            component.m_awakened = true;
            if (component is MonoBehaviour)
            {
                Messages.Send(component, "Awake");
            }
            if (component.m_destroyed)
            {
                return;
            }
            active = go.activeInHierarchy;
        }
        Behaviour behaviour = component as Behaviour;
        if (behaviour == null)
        {
            return;
        }
        bool shouldBeEnabled = active && behaviour.m_enabled;
        if (shouldBeEnabled && !behaviour.m_enableCalled)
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
        else if (!shouldBeEnabled && behaviour.m_enableCalled)
        {
            behaviour.m_enableCalled = false;
            if (behaviour is MonoBehaviour)
            {
                Messages.Send(behaviour, "OnDisable");
            }
        }
    }

    private static void StopCoroutines(GameObject go)
    {
        foreach (Component component in go.m_components)
        {
            if (component is MonoBehaviour)
            {
                CoroutineScheduler.StopAll(component);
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
                if (script.m_started || !script.isActiveAndEnabled)
                {
                    continue;
                }
                script.m_started = true;
                Messages.Send(script, "Start");
            }
        }
    }

    internal static void Broadcast(string message)
    {
        foreach (GameObject go in Objects.ToArray())
        {
            if (go.m_destroyed || !go.activeInHierarchy)
            {
                continue;
            }
            foreach (Component component in go.m_components.ToArray())
            {
                if (component is MonoBehaviour script && script.m_started && script.m_enableCalled && !script.m_destroyed && Messages.Has(script, message))
                {
                    Messages.Send(script, message);
                }
            }
        }
    }

    internal static void SendToAll(string message, object arg, bool hasArg)
    {
        foreach (GameObject go in Objects.ToArray())
        {
            if (go.m_destroyed || !go.activeInHierarchy)
            {
                continue;
            }
            foreach (Component component in go.m_components.ToArray())
            {
                if (component is MonoBehaviour && !component.m_destroyed)
                {
                    if (hasArg)
                    {
                        Messages.Send(component, message, arg);
                    }
                    else
                    {
                        Messages.Send(component, message);
                    }
                }
            }
        }
    }

    internal static void QueueDestroy(Object obj, float delay)
    {
        s_destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_time + delay));
    }

    internal static void ProcessDestroyQueue()
    {
        for (int pass = 0; pass < 8 && s_destroyQueue.Count > 0; pass++)
        {
            List<KeyValuePair<Object, double>> due = s_destroyQueue.FindAll(e => e.Value <= Time.s_time + 1e-5);
            s_destroyQueue.RemoveAll(e => e.Value <= Time.s_time + 1e-5);
            if (due.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<Object, double> entry in due)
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
            DestroyComponent(component);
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

    private static void DestroyComponent(Component component)
    {
        if (component is Behaviour behaviour && behaviour.m_enableCalled)
        {
            behaviour.m_enableCalled = false;
            if (behaviour is MonoBehaviour)
            {
                Messages.Send(behaviour, "OnDisable");
            }
        }
        if (component is MonoBehaviour)
        {
            CoroutineScheduler.StopAll(component);
            if (component.m_awakened && !component.m_destroyed)
            {
                Messages.Send(component, "OnDestroy");
            }
        }
        component.m_destroyed = true;
        component.m_gameObject?.m_components.Remove(component);
    }

    private static void DestroyGameObject(GameObject root)
    {
        if (root.m_destroying || root.m_destroyed)
        {
            return;
        }
        List<GameObject> all = new List<GameObject>();
        CollectHierarchy(root, all);
        foreach (GameObject go in all)
        {
            go.m_destroying = true;
        }
        foreach (GameObject go in all)
        {
            foreach (Component component in go.m_components.ToArray())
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
            StopCoroutines(go);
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

    private static void CollectHierarchy(GameObject go, List<GameObject> all)
    {
        all.Add(go);
        foreach (Transform child in go.m_transform.m_children.ToArray())
        {
            CollectHierarchy(child.m_gameObject, all);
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
        foreach (GameObject go in Objects)
        {
            go.m_destroyed = true;
            foreach (Component component in go.m_components)
            {
                component.m_destroyed = true;
            }
        }
        Objects.Clear();
        s_pendingStarts.Clear();
        s_destroyQueue.Clear();
    }
}
