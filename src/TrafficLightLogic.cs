/*
 * Runs a light sequence: Play resets it and plays a sound, then Update turns the lights on one
 * every time seconds. At the final step it turns them all green, stops, and raises onComplete.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrafficLightLogic : MonoBehaviour {

	public float time = 1f;
	private float timer;
	public AudioSource audio;
	public Image[] lights;
	public UnityEngine.Events.UnityEvent onComplete;

	private int index = 0;
	private bool update = false;

	public void Play()
	{
		index = 0;
		timer = time;
		update = true;

		// The sound plays only when the master volume is above zero, and it starts after 0.15
		// seconds.
		if(MasterAudio.MasterVolumeLevel > 0)
		{
			audio.volume = MasterAudio.MasterVolumeLevel;
			audio.PlayDelayed(0.15f);
		}
	}

	void Update()
	{
		if(!update) return;

		timer -= Time.deltaTime;
		if(timer < 0)
		{
			// With four lights and time 1, lights 0, 1 and 2 appear at about 1, 2 and 3 seconds,
			// and all go green at 4.
			if(index < lights.Length-1)
			{
				lights[index].gameObject.SetActive(true);
				timer = time;
			}
			else{
				foreach (var light in lights) {
					light.gameObject.SetActive(true);
					light.color = Color.green;
					update = false;
					this.enabled = false;
				}
				onComplete.Invoke();
			}
			index++;
		}
	}

}
