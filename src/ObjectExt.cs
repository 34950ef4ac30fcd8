/*
 * Returns source cast back to T without instantiating anything.
 */
using UnityEngine;

public static class ObjectExt
{
    public static T Instantiate<T>(T source)
    {
        return (T)(object)source;
    }
}
