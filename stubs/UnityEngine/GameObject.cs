// Stand-in for the Unity engine: GameObject, a named, taggable, activatable holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> m_components = new List<Component>();
    internal Transform m_transform;
    internal bool m_activeSelf = true;
    internal bool m_dontDestroyOnLoad;
    internal bool m_destroying;
    private string m_tag = "Untagged";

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
        Array.ForEach(components, type => AddComponent(type));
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
    /// <summary>
    /// Any int is stored here, but Unity's layer setter accepts only 0 to 31 and logs an error for
    /// other values.
    /// </summary>
    public int layer { get; set; }

    public bool activeInHierarchy
    {
        get
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.m_gameObject.m_activeSelf || t.m_gameObject.m_destroyed)
                {
                    return false;
                }
            }
            return !m_destroyed;
        }
    }

    /// <summary>
    /// Any string is accepted as a tag here, with null or empty becoming "Untagged", and CompareTag
    /// just compares strings; Unity throws for a tag that is not defined in the project.
    /// </summary>
    public string tag { get { return m_tag; } set { m_tag = string.IsNullOrEmpty(value) ? "Untagged" : value; } }
    public bool CompareTag(string tag) => m_tag == tag;

    public void SetActive(bool value)
    {
        // A destroyed object silently ignores the call here, and AddComponent below returns null
        // for it, whereas Unity throws a MissingReferenceException when a destroyed GameObject is
        // used.
        if (!m_destroyed && m_activeSelf != value)
        {
            m_activeSelf = value;
            World.Reconcile(this);
        }
    }

    public T GetComponent<T>()
    {
        T[] found = GetComponents<T>();
        return found.Length > 0 ? found[0] : default(T);
    }

    public Component GetComponent(Type type) => m_components.Find(c => type.IsInstanceOfType(c) && !c.m_destroyed);

    public T[] GetComponents<T>()
    {
        List<T> found = new List<T>();
        Collect(found);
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
        for (Transform t = m_transform; t != null; t = t.m_parent)
        {
            T found = t.m_gameObject.GetComponent<T>();
            if (found != null && t.m_gameObject.activeInHierarchy)
            {
                return found;
            }
        }
        return default(T);
    }

    private void CollectInChildren<T>(List<T> found, bool includeInactive)
    {
        if (includeInactive || activeInHierarchy)
        {
            Collect(found);
            foreach (Transform child in m_transform.m_children)
            {
                child.m_gameObject.CollectInChildren(found, includeInactive);
            }
        }
    }

    private void Collect<T>(List<T> found)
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
        if (typeof(Transform).IsAssignableFrom(componentType))
        {
            if (!componentType.IsInstanceOfType(m_transform))
            {
                ReplaceTransform((Transform)Activator.CreateInstance(componentType, true));
            }
            return m_transform;
        }
        Component component = (Component)Activator.CreateInstance(componentType, true);
        component.m_gameObject = this;
        m_components.Add(component);
        World.ReconcileComponent(component);
        return component;
    }

    private void ReplaceTransform(Transform replacement)
    {
        Transform old = m_transform;
        replacement.m_gameObject = this;
        replacement.m_localPosition = old.m_localPosition;
        replacement.m_localRotation = old.m_localRotation;
        replacement.m_localScale = old.m_localScale;
        replacement.m_parent = old.m_parent;
        if (old.m_parent != null)
        {
            old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = replacement;
        }
        replacement.m_children.AddRange(old.m_children);
        replacement.m_children.ForEach(child => child.m_parent = replacement);
        m_components[m_components.IndexOf(old)] = replacement;
        m_transform = replacement;
        old.m_destroyed = true;
    }

    public void SendMessage(string methodName) => SendMessage(methodName, null);

    public void SendMessage(string methodName, object value)
    {
        foreach (Component component in m_components.ToArray())
        {
            if (component is MonoBehaviour && !component.m_destroyed && activeInHierarchy)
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
        string[] parts = name.Trim('/').Split('/');
        return World.Objects.Find(go =>
        {
            Transform t = go.m_transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.m_parent)
            {
                if (t == null || t.name != parts[i])
                {
                    return false;
                }
            }
            return go.activeInHierarchy && (name[0] != '/' || t == null);
        });
    }

    /// <summary>
    /// A tag that is not defined gives null or an empty array in this stub, unlike Unity, which
    /// throws for an undefined tag in both methods.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => World.Objects.Find(go => go.m_tag == tag && go.activeInHierarchy);
    public static GameObject[] FindGameObjectsWithTag(string tag) => World.Objects.FindAll(go => go.m_tag == tag && go.activeInHierarchy).ToArray();
}
