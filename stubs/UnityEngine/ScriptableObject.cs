// Stand-in for the Unity engine: ScriptableObject (Awake and OnEnable when created or loaded).
using System;

namespace UnityEngine;

public class ScriptableObject : Object
{
    internal bool m_enableCalled;

    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

    public static ScriptableObject CreateInstance(Type type)
    {
        ScriptableObject instance = CreateBare(type);
        if (instance != null)
        {
            instance.Enable();
        }
        return instance;
    }

    internal static ScriptableObject CreateBare(Type type)
    {
        if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
        {
            Debug.LogError("Instance of " + type + " couldn't be created because it is not a non-abstract ScriptableObject.");
            return null;
        }
        ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
        instance.name = "";
        return instance;
    }

    internal void Enable()
    {
        Messages.Send(this, "Awake");
        if (!m_destroyed && !m_enableCalled)
        {
            m_enableCalled = true;
            Messages.Send(this, "OnEnable");
        }
    }

    internal override Object CloneAsset()
    {
        ScriptableObject copy = (ScriptableObject)base.CloneAsset();
        copy.m_enableCalled = false;
        copy.Enable();
        return copy;
    }
}
