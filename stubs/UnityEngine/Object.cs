// Stand-in for the Unity engine: Object, the base of everything the engine owns (destroyed objects compare equal to null).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    private static int s_nextInstanceId;

    private string m_name = "";
    private int m_instanceId = --s_nextInstanceId;
    internal bool m_destroyed;

    public string name { get { return NameOwner.m_name; } set { NameOwner.m_name = value ?? ""; } }

    public HideFlags hideFlags { get; set; }

    internal virtual Object NameOwner => this;

    public int GetInstanceID() => m_instanceId;
    public override string ToString() => string.Format("{0} ({1})", name, GetType().FullName);
    public override bool Equals(object other) => other is Object o ? this == o : (other == null && IsNull(this));
    public override int GetHashCode() => m_instanceId;

    internal static bool IsNull(Object o) => (object)o == null || o.m_destroyed;

    public static bool operator ==(Object x, Object y)
    {
        bool xNull = IsNull(x);
        bool yNull = IsNull(y);
        if (xNull || yNull)
        {
            return xNull && yNull;
        }
        return ReferenceEquals(x, y);
    }

    public static bool operator !=(Object x, Object y) => !(x == y);
    public static implicit operator bool(Object exists) => !IsNull(exists);

    public static void Destroy(Object obj)
    {
        if (!IsNull(obj))
        {
            World.QueueDestroy(obj, 0f);
        }
    }

    public static void Destroy(Object obj, float t)
    {
        if (!IsNull(obj))
        {
            World.QueueDestroy(obj, t);
        }
    }

    public static void DestroyImmediate(Object obj)
    {
        if (!IsNull(obj))
        {
            World.DestroyNow(obj);
        }
    }

    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        if (!IsNull(go))
        {
            // Marks the root of the target's hierarchy, whereas Unity acts only when the target is
            // a root GameObject or a component on one, and otherwise just warns.
            go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }
    }

    public static T Instantiate<T>(T original) where T : Object => (T)ObjectCopier.Instantiate(original, null, false, false, Vector3.zero, Quaternion.identity);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        => (T)ObjectCopier.Instantiate(original, null, false, true, position, rotation);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        => (T)ObjectCopier.Instantiate(original, parent, false, true, position, rotation);

    public static T Instantiate<T>(T original, Transform parent) where T : Object
        => (T)ObjectCopier.Instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity);

    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        => (T)ObjectCopier.Instantiate(original, parent, worldPositionStays, false, Vector3.zero, Quaternion.identity);

    public static Object FindObjectOfType(Type type)
    {
        Object[] found = FindObjectsOfType(type);
        return found.Length > 0 ? found[0] : null;
    }

    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

    public static Object[] FindObjectsOfType(Type type)
    {
        List<Object> found = new List<Object>();
        foreach (GameObject go in World.Objects.ToArray())
        {
            if (go.m_destroyed || !go.activeInHierarchy)
            {
                continue;
            }
            if (type.IsInstanceOfType(go))
            {
                found.Add(go);
            }
            foreach (Component component in go.m_components)
            {
                if (type.IsInstanceOfType(component) && !component.m_destroyed)
                {
                    found.Add(component);
                }
            }
        }
        Array result = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
        for (int i = 0; i < found.Count; i++)
        {
            result.SetValue(found[i], i);
        }
        return (Object[])result;
    }

    public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

    internal virtual Object CloneAsset()
    {
        Object copy = (Object)MemberwiseClone();
        copy.m_instanceId = --s_nextInstanceId;
        copy.m_destroyed = false;
        return copy;
    }
}
