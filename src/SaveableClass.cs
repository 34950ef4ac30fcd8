using System;
using System.Collections.Generic;

/// <summary>
/// Data kept as JSON under keyToSave in the prefs; changes are marked for the next server update.
/// </summary>
[Serializable]
public abstract class SaveableClass : SerializableClass, ISaveable
{
    public abstract string keyToSave { get; }

    public void MarkAsChanged()
    {
        DataModel.dataModelChanged = true;
    }

    public void Load(Dictionary<string, object> d)
    {
        LoadFromDictionary(d);
    }

    public void SaveLocal()
    {
        SerializationExt.SaveLocal(this, keyToSave);
    }

    public void LoadFromLocal()
    {
        SerializationExt.LoadLocal(this, keyToSave);
    }
}
