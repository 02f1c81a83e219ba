// Stand-in for the Unity engine: Input; no key is down unless EngineHost.SetKey presses it (down and up events show during the next frame).
using System.Collections.Generic;

namespace UnityEngine;

public sealed class Input
{
    private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
    private static readonly HashSet<KeyCode> s_pressedPending = new HashSet<KeyCode>();
    private static readonly HashSet<KeyCode> s_releasedPending = new HashSet<KeyCode>();
    private static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
    private static readonly HashSet<KeyCode> s_released = new HashSet<KeyCode>();

    public static bool anyKey => s_held.Count > 0;
    public static bool anyKeyDown => s_pressed.Count > 0;
    public static bool GetKey(KeyCode key) => s_held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => s_pressed.Contains(key);
    public static bool GetKeyUp(KeyCode key) => s_released.Contains(key);
    public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

    internal static void SetKey(KeyCode key, bool down)
    {
        if (down && s_held.Add(key))
        {
            s_pressedPending.Add(key);
        }
        else if (!down && s_held.Remove(key))
        {
            s_releasedPending.Add(key);
        }
    }

    internal static void BeginFrame()
    {
        s_pressed.UnionWith(s_pressedPending);
        s_released.UnionWith(s_releasedPending);
        s_pressedPending.Clear();
        s_releasedPending.Clear();
    }

    internal static void EndFrame()
    {
        s_pressed.Clear();
        s_released.Clear();
    }

    internal static void Clear()
    {
        s_held.Clear();
        s_pressedPending.Clear();
        s_releasedPending.Clear();
        EndFrame();
    }
}
