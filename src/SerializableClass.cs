using System;
using System.Collections.Generic;

/// <summary>
/// Base of the game's data classes: fills its serialized fields (public or [SerializeField]) by name.
/// </summary>
[Serializable]
public class SerializableClass
{
    public void LoadFromDictionary(Dictionary<string, object> d)
    {
        SerializationExt.Fill(this, d);
    }
}
