// Stand-in for the Unity engine: Instantiate's copy of a GameObject hierarchy (field values copied, references inside the copy remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

internal static class ObjectCopier
{
    private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    private static readonly Dictionary<Type, bool> s_plainStructs = new Dictionary<Type, bool>();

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
        GameObject root = CreateShell(source, map, null, pairs);
        for (int i = 0; i < pairs.Count; i += 2)
        {
            CopyFields(pairs[i], pairs[i + 1], map);
        }
        root.name = source.name + "(Clone)";
        Transform t = root.m_transform;
        if (!Object.IsNull(parent))
        {
            t.m_parent = parent;
            parent.m_children.Add(t);
            if (worldPositionStays && !hasPose)
            {
                t.position = source.m_transform.position;
                t.rotation = source.m_transform.rotation;
            }
        }
        if (hasPose)
        {
            t.position = position;
            t.rotation = rotation;
        }
        World.Reconcile(root);
        return (Object)map[original];
    }

    private static GameObject CreateShell(GameObject source, Dictionary<object, object> map, Transform parent, List<Component> pairs)
    {
        GameObject copy = new GameObject(source.name, false);
        copy.m_activeSelf = source.m_activeSelf;
        copy.tag = source.tag;
        copy.layer = source.layer;
        map[source] = copy;
        foreach (Component component in source.m_components)
        {
            if (component.m_destroyed)
            {
                continue;
            }
            Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
            clone.m_gameObject = copy;
            copy.m_components.Add(clone);
            map[component] = clone;
            pairs.Add(component);
            pairs.Add(clone);
            if (clone is Transform transform)
            {
                copy.m_transform = transform;
            }
            if (component is Behaviour behaviour)
            {
                ((Behaviour)clone).m_enabled = behaviour.m_enabled;
            }
        }
        Transform from = source.m_transform;
        Transform to = copy.m_transform;
        to.m_localPosition = from.m_localPosition;
        to.m_localRotation = from.m_localRotation;
        to.m_localScale = from.m_localScale;
        to.m_parent = parent;
        parent?.m_children.Add(to);
        foreach (Transform child in from.m_children)
        {
            CreateShell(child.m_gameObject, map, to, pairs);
        }
        return copy;
    }

    private static bool IsEngineCore(Type type)
    {
        return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Transform) || type == typeof(ScriptableObject);
    }

    private static void CopyFields(object source, object target, Dictionary<object, object> map)
    {
        for (Type type = source.GetType(); type != null && type != typeof(object) && !IsEngineCore(type); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(Declared))
            {
                if (field.IsNotSerialized || field.IsLiteral)
                {
                    continue;
                }
                object copied;
                if (TryCopy(field.GetValue(source), map, out copied))
                {
                    field.SetValue(target, copied);
                }
            }
        }
    }

    private static bool TryCopy(object value, Dictionary<object, object> map, out object copy)
    {
        copy = value;
        if (value == null || value is Object || value is string)
        {
            if (value != null && map.TryGetValue(value, out object mapped))
            {
                copy = mapped;
            }
            return true;
        }
        if (map.TryGetValue(value, out object known))
        {
            copy = known;
            return true;
        }
        Type type = value.GetType();
        if (type.IsPrimitive || type.IsEnum || value is decimal)
        {
            return true;
        }
        if (value is Delegate)
        {
            return false;
        }
        if (value is Array array)
        {
            Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
            map[value] = newArray;
            for (int i = 0; i < array.Length; i++)
            {
                object element;
                TryCopy(array.GetValue(i), map, out element);
                newArray.SetValue(element, i);
            }
            copy = newArray;
            return true;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList newList = (IList)Activator.CreateInstance(type);
            map[value] = newList;
            foreach (object item in (IList)value)
            {
                object element;
                TryCopy(item, map, out element);
                newList.Add(element);
            }
            copy = newList;
            return true;
        }
        if (type.IsValueType)
        {
            if (!IsPlainStruct(type))
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object element;
                    if (TryCopy(field.GetValue(value), map, out element))
                    {
                        field.SetValue(value, element);
                    }
                }
            }
            return true;
        }
        if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !(type.Namespace ?? "").StartsWith("System"))
        {
            object instance;
            try
            {
                instance = Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                instance = RuntimeHelpers.GetUninitializedObject(type);
            }
            map[value] = instance;
            CopyFields(value, instance, map);
            copy = instance;
            return true;
        }
        return false;
    }

    private static bool IsPlainStruct(Type type)
    {
        bool plain;
        if (s_plainStructs.TryGetValue(type, out plain))
        {
            return plain;
        }
        plain = true;
        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            Type f = field.FieldType;
            if (!(f.IsPrimitive || f.IsEnum || (f.IsValueType && f != type && IsPlainStruct(f))))
            {
                plain = false;
                break;
            }
        }
        s_plainStructs[type] = plain;
        return plain;
    }
}
