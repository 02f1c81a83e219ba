// Stand-in for the Unity engine: Component, a part of a GameObject.
using System;

namespace UnityEngine;

public class Component : Object
{
    [NonSerialized] internal GameObject m_gameObject;
    [NonSerialized] internal bool m_awakened;

    public GameObject gameObject => m_gameObject;
    public Transform transform => m_gameObject?.transform;
    public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

    internal override Object NameOwner => (object)m_gameObject != null ? m_gameObject : (Object)this;

    public bool CompareTag(string tag) => m_gameObject.CompareTag(tag);
    public T GetComponent<T>() => m_gameObject.GetComponent<T>();
    public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
    public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
    public T GetComponentInChildren<T>(bool includeInactive) => m_gameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
    public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
    public void SendMessage(string methodName, object value) => m_gameObject.SendMessage(methodName, value);
}
