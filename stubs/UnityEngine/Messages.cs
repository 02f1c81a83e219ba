// Stand-in for the Unity engine: finds and calls script messages (Awake, Update, OnTriggerEnter ...) by name, most derived declaration only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

internal static class Messages
{
    private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    private static readonly Dictionary<(Type, string, int), MethodInfo> s_cache = new Dictionary<(Type, string, int), MethodInfo>();

    internal static MethodInfo Find(Type type, string name, int argCount)
    {
        (Type, string, int) key = (type, name, argCount);
        MethodInfo found;
        if (s_cache.TryGetValue(key, out found))
        {
            return found;
        }
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
        {
            MethodInfo fallback = null;
            foreach (MethodInfo method in t.GetMethods(Declared))
            {
                if (method.Name != name || method.IsGenericMethodDefinition || method.IsAbstract)
                {
                    continue;
                }
                int count = method.GetParameters().Length;
                if (count == argCount)
                {
                    found = method;
                    break;
                }
                if (count == 0)
                {
                    fallback = method;
                }
            }
            found = found ?? fallback;
            if (found != null)
            {
                break;
            }
        }
        s_cache[key] = found;
        return found;
    }

    internal static bool Has(Object target, string name) => Find(target.GetType(), name, 0) != null;

    internal static object Send(Object target, string name) => SendArgs(target, name, Array.Empty<object>());

    internal static object Send(Object target, string name, object arg) => SendArgs(target, name, new object[] { arg });

    internal static object SendArgs(Object target, string name, object[] args)
    {
        MethodInfo method = Find(target.GetType(), name, args.Length);
        if (method == null)
        {
            return null;
        }
        object result = null;
        try
        {
            result = method.Invoke(target, method.GetParameters().Length == args.Length ? args : null);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException ?? e);
        }
        catch (ArgumentException e)
        {
            Debug.LogException(e);
        }
        IEnumerator routine = result as IEnumerator;
        MonoBehaviour behaviour = target as MonoBehaviour;
        // Any message that returns an IEnumerator is run as a coroutine here, while Unity refuses
        // coroutines for messages such as Awake and Update and logs an error.
        if (routine != null && behaviour != null && !behaviour.m_destroyed)
        {
            behaviour.StartCoroutine(routine);
        }
        return result;
    }
}
