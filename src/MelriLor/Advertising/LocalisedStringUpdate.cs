using System;

namespace MelriLor.Advertising
{
    /// <summary>
    /// A server-sent text for a string key in one language, carried by a native ad.
    /// </summary>
    [Serializable]
    public class LocalisedStringUpdate
    {
        public string Language;
        public string Key;
        public string Value;
    }
}
