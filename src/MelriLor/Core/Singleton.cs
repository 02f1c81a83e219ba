using UnityEngine;

namespace MelriLor.Core
{
    /// <summary>
    /// A scene-wide MonoBehaviour singleton: Instance finds the scene's T, or makes a GameObject with one.
    /// It does not depend on Awake, which derived classes may hide.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = FindObjectOfType(typeof(T)) as T;
                    if (s_instance == null)
                    {
                        s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return s_instance;
            }
        }

        protected virtual void Awake()
        {
            if (s_instance == null)
            {
                s_instance = this as T;
            }
        }
    }
}
