// Stand-in for the Unity engine: the host side, playing Unity's own part (frames, scenes, input, physics messages, logs).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class EngineHost
{
    private static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();

    public static event Action<string> LogMessage;

    public static bool EchoLog { get; set; } = true;

    public static bool QuitRequested { get; internal set; }

    public static string ResourcesPath { get; set; }

    public static void Frame(float deltaTime)
    {
        deltaTime = Math.Max(0f, deltaTime);
        Time.s_frameCount++;
        Time.s_unscaledDeltaTime = deltaTime;
        Time.s_deltaTime = deltaTime * Time.timeScale;
        Time.s_time += Time.s_deltaTime;
        Time.s_unscaledTime += deltaTime;
        AudioSettings.s_dspTime += deltaTime;
        Input.BeginFrame();
        World.RunPendingStarts();
        // Every due fixed step runs, however many; Unity caps catch-up per frame with
        // Time.maximumDeltaTime.
        while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-5)
        {
            Time.s_fixedTime += Time.fixedDeltaTime;
            Time.s_inFixedStep = true;
            try
            {
                World.Broadcast("FixedUpdate");
            }
            finally
            {
                Time.s_inFixedStep = false;
            }
        }
        World.RunPendingStarts();
        World.Broadcast("Update");
        CoroutineScheduler.ResumeUpdate();
        World.Broadcast("LateUpdate");
        CoroutineScheduler.ResumeEndOfFrame();
        // Destroyed objects go only after end-of-frame coroutines; Unity removes them after the
        // Update loop, before rendering.
        World.ProcessDestroyQueue();
        Input.EndFrame();
    }

    public static void Frames(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++)
        {
            Frame(deltaTime);
        }
    }

    public static void RegisterScene(string name, Action build) => s_scenes[name] = build;

    internal static void LoadScene(string name, bool additive)
    {
        if (!additive)
        {
            World.DestroyScene();
            Time.s_levelLoadTime = Time.s_time;
        }
        Action build;
        if (s_scenes.TryGetValue(name, out build) && build != null)
        {
            build();
        }
        else
        {
            // An unregistered scene yields one empty GameObject named after it; Unity logs an
            // error instead.
            new GameObject(name);
        }
    }

    public static void Reset()
    {
        World.Clear();
        CoroutineScheduler.Clear();
        s_scenes.Clear();
        Time.Reset();
        AudioSettings.s_dspTime = 0;
        Input.Clear();
        Random.InitState(Random.DefaultSeed);
        EventSystems.EventSystem.ClearAll();
        UI.Selectable.allSelectables.Clear();
        Resources.Clear();
        Camera.s_current = null;
        Graphics.LastBlit = null;
        Graphics.BlitCount = 0;
        Social.Reset();
        QuitRequested = false;
    }

    public static void ClearPrefs() => PlayerPrefs.DeleteAll();
    public static void SetKey(KeyCode key, bool down) => Input.SetKey(key, down);
    public static void SetPointerOverGameObject(bool over) => EventSystems.EventSystem.s_pointerOver = over;
    public static void RegisterResource(string path, Object asset) => Resources.Register(path, asset);
    public static void AddStateMachineBehaviour(Animator animator, string stateName, StateMachineBehaviour behaviour) => animator.AddBehaviour(stateName, behaviour);
    public static void SendTrigger(Collider target, Collider other) => SendTrigger(target, other, "OnTriggerEnter");
    public static void SendTrigger(Collider target, Collider other, string message) => SendToObject(target.gameObject, message, other);
    public static void SendCollision(Collider target, Collision collision) => SendCollision(target, collision, "OnCollisionEnter");

    /// <summary>As Unity does, the collider's object gets the message, and so does the object of its attached Rigidbody.</summary>
    public static void SendCollision(Collider target, Collision collision, string message)
    {
        SendToObject(target.gameObject, message, collision);
        Rigidbody body = target.attachedRigidbody;
        if (body != null && body.gameObject != target.gameObject)
        {
            SendToObject(body.gameObject, message, collision);
        }
    }

    public static void SendMessageToAll(string message) => World.ForEachScript(script => Messages.Send(script, message));
    public static void SendMessageToAll(string message, object arg) => World.ForEachScript(script => Messages.Send(script, message, arg));

    public static void Render(Camera camera, RenderTexture source, RenderTexture destination)
    {
        Camera.s_current = camera;
        try
        {
            foreach (Component component in camera.gameObject.m_components.ToArray())
            {
                if (component is MonoBehaviour script && script.isActiveAndEnabled)
                {
                    Messages.Send(script, "OnPreRender");
                    // Each script gets the same source and destination; Unity chains several
                    // OnRenderImage calls so one's output feeds the next.
                    Messages.SendArgs(script, "OnRenderImage", new object[] { source, destination });
                }
            }
        }
        finally
        {
            Camera.s_current = null;
        }
    }

    private static void SendToObject(GameObject go, string message, object arg)
    {
        if (go && go.activeInHierarchy)
        {
            foreach (Component component in go.m_components.ToArray())
            {
                if (component is MonoBehaviour && !component.m_destroyed)
                {
                    Messages.Send(component, message, arg);
                }
            }
        }
    }

    internal static void Log(string text)
    {
        if (EchoLog)
        {
            Console.Out.WriteLine(text);
        }
        LogMessage?.Invoke(text);
    }
}
