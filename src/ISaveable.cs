/// <summary>
/// Data that DataModel saves to and loads from the local prefs.
/// </summary>
public interface ISaveable
{
    void SaveLocal();
    void LoadFromLocal();
}
