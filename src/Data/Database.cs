/*
 * Process-wide cache of data tables keyed by type. The first GetData call for a type creates an
 * instance through its parameterless constructor, and later calls return that same object. The
 * single Database is created on first access.
 */
using System;
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// The game's data tables, each read once when first asked for.
    /// </summary>
    public class Database
    {
        private static Database s_instance;

        private readonly Dictionary<Type, object> m_data = new Dictionary<Type, object>();

        public static Database Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new Database();
                }
                return s_instance;
            }
        }

        public T GetData<T>()
        {
            object data;
            if (!m_data.TryGetValue(typeof(T), out data))
            {
                // Any loading happens in T's constructor, so a type with no public parameterless
                // constructor throws here.
                data = Activator.CreateInstance(typeof(T));
                m_data[typeof(T)] = data;
            }
            return (T)data;
        }
    }
}
