using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A component kept as JSON under keyToSave in the prefs. With nothing saved, the inventory starts
/// with the default car.
/// </summary>
public abstract class SaveableMonobehaviour : MonoBehaviour, ISaveable
{
    public abstract string keyToSave { get; }

    public void MarkAsChanged()
    {
        DataModel.dataModelChanged = true;
    }

    public void Load(Dictionary<string, object> d)
    {
        SerializationExt.Fill(this, d);
    }

    public void SaveLocal()
    {
        SerializationExt.SaveLocal(this, keyToSave);
    }

    public void LoadFromLocal()
    {
        if (!SerializationExt.LoadLocal(this, keyToSave) && this is Inventory)
        {
            ((Inventory)this).ResetInventory();
        }
    }
}
