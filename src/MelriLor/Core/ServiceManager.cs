using System;
using System.Collections.Generic;

namespace MelriLor.Core
{
    /// <summary>
    /// Hands out one instance of each service, made when first asked for.
    /// </summary>
    public class ServiceManager
    {
        private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        public T GetService<T>() where T : class
        {
            object service;
            if (!m_services.TryGetValue(typeof(T), out service))
            {
                service = Activator.CreateInstance(typeof(T));
                m_services[typeof(T)] = service;
            }
            return (T)service;
        }
    }
}
