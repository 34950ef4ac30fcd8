// Stand-in for Master Audio (DarkTonic): sounds and bus fades do nothing; volumes are plain values.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
    public static float MasterVolumeLevel = 1f;
    public static float PlaylistMasterVolume = 1f;

    static MasterAudio()
    {
        Host.Resetting += () => { MasterVolumeLevel = 1f; PlaylistMasterVolume = 1f; };
    }

    /// <summary>
    /// Plays nothing and always returns true, whereas Master Audio plays the named sound.
    /// </summary>
    public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
    {
        return true;
    }

    /// <summary>
    /// Empty: no bus volume changes, where Master Audio fades it.
    /// </summary>
    public static void FadeBusToVolume(string busName, float newVolume, float fadeTime)
    {
    }
}

public class PlaylistController : MonoBehaviour
{
    public static readonly List<PlaylistController> Instances = new List<PlaylistController>();

    // Clip names of the playlist, played in order and cycled.
    public List<string> songNames = new List<string>();
    int index;
    AudioClip current;

    static PlaylistController() { Host.Resetting += () => Instances.Clear(); }

    public AudioClip CurrentPlaylistClip
    {
        get
        {
            if (current == null && songNames.Count > 0) current = Resources.Load<AudioClip>(songNames[index]);
            return current;
        }
    }

    void Awake() { Instances.Add(this); }

    void OnDestroy() { Instances.Remove(this); }

    public void PlayNextSong()
    {
        if (songNames.Count == 0) return;
        index = (index + 1) % songNames.Count;
        current = Resources.Load<AudioClip>(songNames[index]);
    }
}
