// Stand-in for the Unity engine: GameObject, a named, taggable, activatable holder of components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> m_components = new List<Component>();
    internal Transform m_transform;
    internal bool m_activeSelf = true;
    internal bool m_dontDestroyOnLoad;
    internal bool m_destroying;
    private string m_tag = "Untagged";
    private int m_layer;

    public GameObject()
        : this("New Game Object")
    {
    }

    public GameObject(string name)
        : this(name, true)
    {
    }

    public GameObject(string name, params Type[] components)
        : this(name, true)
    {
        foreach (Type type in components)
        {
            AddComponent(type);
        }
    }

    internal GameObject(string name, bool withTransform)
    {
        this.name = name;
        if (withTransform)
        {
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
        }
        World.Objects.Add(this);
    }

    public Transform transform => m_transform;
    public GameObject gameObject => this;
    public bool activeSelf => m_activeSelf;

    public bool activeInHierarchy
    {
        get
        {
            for (GameObject go = this; go != null; go = go.m_transform.m_parent?.m_gameObject)
            {
                if (!go.m_activeSelf || go.m_destroyed)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public string tag
    {
        get { return m_tag; }
        set { m_tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
    }

    public int layer
    {
        get { return m_layer; }
        set { m_layer = value; }
    }

    public bool CompareTag(string tag) => m_tag == tag;

    public void SetActive(bool value)
    {
        if (m_destroyed || m_activeSelf == value)
        {
            return;
        }
        m_activeSelf = value;
        World.Reconcile(this);
    }

    public T GetComponent<T>()
    {
        foreach (Component component in m_components)
        {
            if (component is T found && !component.m_destroyed)
            {
                return found;
            }
        }
        return default(T);
    }

    public Component GetComponent(Type type)
    {
        foreach (Component component in m_components)
        {
            if (type.IsInstanceOfType(component) && !component.m_destroyed)
            {
                return component;
            }
        }
        return null;
    }

    public T[] GetComponents<T>()
    {
        List<T> found = new List<T>();
        Collect(found, false);
        return found.ToArray();
    }

    public Component[] GetComponents(Type type)
    {
        List<Component> found = new List<Component>();
        foreach (Component component in m_components)
        {
            if (type.IsInstanceOfType(component) && !component.m_destroyed)
            {
                found.Add(component);
            }
        }
        return found.ToArray();
    }

    public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

    public T GetComponentInChildren<T>(bool includeInactive)
    {
        T[] found = GetComponentsInChildren<T>(includeInactive);
        return found.Length > 0 ? found[0] : default(T);
    }

    public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        List<T> found = new List<T>();
        CollectInChildren(found, includeInactive);
        return found.ToArray();
    }

    public T GetComponentInParent<T>()
    {
        T[] found = GetComponentsInParent<T>(false);
        return found.Length > 0 ? found[0] : default(T);
    }

    public T[] GetComponentsInParent<T>(bool includeInactive = false)
    {
        List<T> found = new List<T>();
        for (Transform t = m_transform; t != null; t = t.m_parent)
        {
            if (includeInactive || t.m_gameObject.activeInHierarchy)
            {
                t.m_gameObject.Collect(found, false);
            }
        }
        return found.ToArray();
    }

    private void CollectInChildren<T>(List<T> found, bool includeInactive)
    {
        if (!includeInactive && !activeInHierarchy)
        {
            return;
        }
        Collect(found, false);
        foreach (Transform child in m_transform.m_children)
        {
            child.m_gameObject.CollectInChildren(found, includeInactive);
        }
    }

    private void Collect<T>(List<T> found, bool first)
    {
        foreach (Component component in m_components)
        {
            if (component is T match && !component.m_destroyed)
            {
                found.Add(match);
            }
        }
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType)
    {
        if (m_destroyed)
        {
            return null;
        }
        if (componentType == typeof(Transform))
        {
            return m_transform;
        }
        if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
        {
            Debug.LogError("AddComponent asking for invalid type " + componentType);
            return null;
        }
        foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
        {
            foreach (Type required in new[] { require.m_type0, require.m_type1 })
            {
                if (required != null && !required.IsAbstract && GetComponent(required) == null)
                {
                    AddComponent(required);
                }
            }
        }
        Component component = (Component)Activator.CreateInstance(componentType, true);
        component.m_gameObject = this;
        if (component is RectTransform rect)
        {
            if (m_transform is RectTransform existing)
            {
                return existing;
            }
            ReplaceTransform(rect);
            return rect;
        }
        m_components.Add(component);
        World.ReconcileComponent(component);
        return component;
    }

    internal void ReplaceTransform(Transform replacement)
    {
        Transform old = m_transform;
        replacement.m_localPosition = old.m_localPosition;
        replacement.m_localRotation = old.m_localRotation;
        replacement.m_localScale = old.m_localScale;
        replacement.m_parent = old.m_parent;
        if (old.m_parent != null)
        {
            old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = replacement;
        }
        replacement.m_children.AddRange(old.m_children);
        foreach (Transform child in replacement.m_children)
        {
            child.m_parent = replacement;
        }
        m_components[m_components.IndexOf(old)] = replacement;
        m_transform = replacement;
        old.m_destroyed = true;
    }

    public void SendMessage(string methodName) => SendMessage(methodName, null);

    public void SendMessage(string methodName, object value)
    {
        if (!activeInHierarchy)
        {
            return;
        }
        foreach (Component component in m_components.ToArray())
        {
            if (component is MonoBehaviour && !component.m_destroyed)
            {
                Messages.Send(component, methodName, value);
            }
        }
    }

    public static GameObject Find(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        bool fromRoot = name[0] == '/';
        string[] parts = name.Trim('/').Split('/');
        foreach (GameObject go in World.Objects)
        {
            if (go.m_destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1])
            {
                continue;
            }
            Transform t = go.m_transform;
            int i = parts.Length - 1;
            while (i > 0 && t.m_parent != null && t.m_parent.name == parts[i - 1])
            {
                t = t.m_parent;
                i--;
            }
            if (i == 0 && (!fromRoot || t.m_parent == null))
            {
                return go;
            }
        }
        return null;
    }

    public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

    public static GameObject FindGameObjectWithTag(string tag)
    {
        GameObject[] found = FindGameObjectsWithTag(tag);
        return found.Length > 0 ? found[0] : null;
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject go in World.Objects)
        {
            if (!go.m_destroyed && go.m_tag == tag && go.activeInHierarchy)
            {
                found.Add(go);
            }
        }
        return found.ToArray();
    }
}
