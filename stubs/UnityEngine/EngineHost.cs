// GENERATED SKELETON (host side of the engine stand-in; the engine branch replaces it)
using System;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static bool EchoLog = true;
        public static event Action<string> LogMessage;
        public static void Frame(float deltaTime) { throw new NotImplementedException(); }
        public static void Frames(int count, float deltaTime) { throw new NotImplementedException(); }
        public static void RegisterScene(string name, Action build) { throw new NotImplementedException(); }
        public static void Reset() { throw new NotImplementedException(); }
        public static void ClearPrefs() { throw new NotImplementedException(); }
        public static void SetKey(KeyCode key, bool down) { throw new NotImplementedException(); }
        public static void SendTrigger(Collider target, Collider other) { throw new NotImplementedException(); }
    }
}
