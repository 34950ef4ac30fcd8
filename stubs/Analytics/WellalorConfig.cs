// Stand-in for the game's remote config (Wellalor): a read returns the caller's default unless the host or a test called Set.
using System;
using System.Collections.Generic;
using System.Globalization;

public static class WellalorConfig
{
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();

    static WellalorConfig()
    {
        UnityEngine.Host.Resetting += values.Clear;
    }

    // Host and tests only: stands for a value the remote config would deliver.
    public static void Set(string key, object value)
    {
        values[key] = value;
    }

    public static T Get<T>(string key, T def)
    {
        object value;
        if (key == null || !values.TryGetValue(key, out value))
            return def;
        if (value is T)
            return (T)value;
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }
}
