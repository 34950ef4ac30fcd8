// Stand-in for Unity's engine: AudioClip, AudioSource, AudioListener, ParticleSystem, Animation, Animator. Plain data holders: nothing sounds or animates.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	// isPlaying stays true after Play (with a clip of known length and no loop, until that much time has passed).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		bool playing, paused;
		float startedAt;

		public bool isPlaying
		{
			get
			{
				if (!playing || paused) return false;
				if (!loop && clip != null && clip.length > 0f && Time.time - startedAt > clip.length / Math.Max(0.01f, Math.Abs(pitch))) playing = false;
				return playing;
			}
		}
		public void Play() { playing = true; paused = false; startedAt = Time.time; }
		public void PlayDelayed(float delay) { Play(); startedAt = Time.time + delay; }
	}

	public class ParticleSystem : Component
	{
		public void Play() { Play(true); }
		public void Play(bool withChildren) { }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { }
	}

	public class AnimationClip : Object
	{
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;

		public bool Play() { return true; }
		public bool Play(string animation) { return true; }
		public void Stop() { }
	}

	// Parameters are kept so callers (and tests) can read back what was set; a trigger stays set.
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		public static int StringToHash(string name)
		{
			int h = unchecked((int)2166136261u);
			foreach (char c in name) h = (h ^ c) * 16777619;
			names[h] = name;
			return h;
		}
		static string N(int id) { string n; return names.TryGetValue(id, out n) ? n : "#" + id; }

		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetTrigger(int id) { SetTrigger(N(id)); }
		public void Play(string stateName) { }
		public void Play(string stateName, int layer) { }
		public void Play(int stateNameHash) { }
	}
}
