namespace MelriLor.Core
{
    /// <summary>
    /// The maker's logging front: formats and hands on to the engine's console.
    /// </summary>
    public static class Log
    {
        public static void Debug(string format, params object[] args)
        {
            UnityEngine.Debug.Log(args != null && args.Length > 0 ? string.Format(format, args) : format);
        }

        public static void Warning(string message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void Error(string message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
