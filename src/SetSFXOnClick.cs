/*
 * Toggle binding for music or sound: Get shows the toggle on only when the stored volume is
 * exactly 1, and the SetValue setter writes 1 or 0 to the MasterAudio level and the matching pref.
 * The getter always returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSFXOnClick : MonoBehaviour
{
	public Toggle toggle;
	public bool needReinit;
	public SFXType type = SFXType.Music;

	public enum SFXType
	{
		Sound,
		Music
	}

	void Start()
	{
		Get();
	}

	public void Get()
	{
		if (type == SFXType.Music)
		{
			toggle.isOn = PlayerPrefs.GetFloat("music_volume", 1) == 1;
		}
		else
		{
			toggle.isOn = PlayerPrefs.GetFloat("sound_volume", 1) == 1;
		}
	}

	public bool SetValue
	{
		get
		{
			return true;
		}
		set
		{
			float volume = value ? 1 : 0;
			if (type == SFXType.Music)
			{
				MasterAudio.PlaylistMasterVolume = volume;
				PlayerPrefs.SetFloat("music_volume", volume);
			}
			else
			{
				MasterAudio.MasterVolumeLevel = volume;
				PlayerPrefs.SetFloat("sound_volume", volume);
			}
		}
	}
}
