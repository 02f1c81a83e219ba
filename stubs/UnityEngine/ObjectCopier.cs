// Stand-in for the Unity engine: Instantiate's copy of a GameObject hierarchy (field values copied, references inside the copy remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

internal static class ObjectCopier
{
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool hasPose, Vector3 position, Quaternion rotation)
    {
        if (Object.IsNull(original))
        {
            throw new ArgumentException("The Object you want to instantiate is null.");
        }
        GameObject source = original as GameObject ?? (original as Component)?.gameObject;
        if (source == null)
        {
            Object asset = original.CloneAsset();
            asset.name = original.name + "(Clone)";
            return asset;
        }
        Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        List<Component> pairs = new List<Component>();
        GameObject root = CreateShell(source, map, pairs);
        for (int i = 0; i < pairs.Count; i += 2)
        {
            CopyFields(pairs[i], pairs[i + 1], map);
        }
        root.name = source.name + "(Clone)";
        Transform t = root.m_transform;
        t.m_parent = Object.IsNull(parent) ? null : parent;
        t.m_parent?.m_children.Add(t);
        if (hasPose || (t.m_parent != null && worldPositionStays))
        {
            t.position = hasPose ? position : source.m_transform.position;
            t.rotation = hasPose ? rotation : source.m_transform.rotation;
        }
        World.Reconcile(root);
        return (Object)map[original];
    }

    private static GameObject CreateShell(GameObject source, Dictionary<object, object> map, List<Component> pairs)
    {
        GameObject copy = new GameObject(source.name, false);
        copy.m_activeSelf = source.m_activeSelf;
        copy.tag = source.tag;
        copy.layer = source.layer;
        map[source] = copy;
        foreach (Component component in source.m_components)
        {
            Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
            clone.m_gameObject = copy;
            copy.m_components.Add(clone);
            copy.m_transform = clone as Transform ?? copy.m_transform;
            map[component] = clone;
            pairs.Add(component);
            pairs.Add(clone);
        }
        foreach (Transform child in source.m_transform.m_children)
        {
            CreateShell(child.m_gameObject, map, pairs);
        }
        return copy;
    }

    private static void CopyFields(object source, object target, Dictionary<object, object> map)
    {
        for (Type type = source.GetType(); type != typeof(object) && type != typeof(Object); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(Fields | BindingFlags.DeclaredOnly))
            {
                object copied;
                // Every instance field not marked NonSerialized is copied, private ones included,
                // whereas Unity copies only public fields and fields marked SerializeField.
                if (!field.IsLiteral && !field.IsDefined(typeof(NonSerializedAttribute), false) && TryCopy(field.GetValue(source), map, out copied))
                {
                    field.SetValue(target, copied);
                }
            }
        }
    }

    private static bool TryCopy(object value, Dictionary<object, object> map, out object copy)
    {
        copy = value;
        // Null stays null here, whereas Unity's serializer fills a null field of a serializable
        // class type with a new instance.
        if (value == null || value is string || value is Delegate)
        {
            return !(value is Delegate);
        }
        // A plain serializable object reached from two fields maps to one shared copy here, while
        // Unity's serializer gives each field its own copy unless SerializeReference is used.
        if (map.TryGetValue(value, out object known))
        {
            copy = known;
            return true;
        }
        Type type = value.GetType();
        if (value is Object || type.IsPrimitive || type.IsEnum || value is decimal)
        {
            return true;
        }
        if (value is Array array)
        {
            Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
            map[value] = copy = newArray;
            for (int i = 0; i < array.Length; i++)
            {
                TryCopy(array.GetValue(i), map, out object element);
                newArray.SetValue(element, i);
            }
            return true;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList newList = (IList)Activator.CreateInstance(type);
            map[value] = copy = newList;
            foreach (object item in (IList)value)
            {
                TryCopy(item, map, out object element);
                newList.Add(element);
            }
            return true;
        }
        if (type.IsValueType)
        {
            foreach (FieldInfo field in type.GetFields(Fields))
            {
                if (!field.FieldType.IsPrimitive && TryCopy(field.GetValue(value), map, out object element))
                {
                    field.SetValue(value, element);
                }
            }
            return true;
        }
        if (!type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(object).Assembly || (type.Namespace ?? "").StartsWith("System"))
        {
            return false;
        }
        try
        {
            copy = Activator.CreateInstance(type, true);
        }
        catch (MissingMethodException)
        {
            copy = RuntimeHelpers.GetUninitializedObject(type);
        }
        map[value] = copy;
        CopyFields(value, copy, map);
        return true;
    }
}
