using System;
using System.Collections.Generic;

/// <summary>
/// The last registered live instance of each InstanceBehaviour type.
/// </summary>
public static class InstancePool
{
    static readonly Dictionary<Type, UnityEngine.Object> instances = new Dictionary<Type, UnityEngine.Object>();

    public static void Add(UnityEngine.Object instance)
    {
        instances[instance.GetType()] = instance;
    }

    /// <summary>
    /// Null when none was registered or it has been destroyed.
    /// </summary>
    public static T Get<T>() where T : class
    {
        UnityEngine.Object instance;
        if (!instances.TryGetValue(typeof(T), out instance) || instance == null)
        {
            return null;
        }
        return instance as T;
    }
}
