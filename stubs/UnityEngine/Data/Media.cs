// Stand-in for Unity's engine: AudioClip, AudioSource, AudioListener, ParticleSystem, Animation, Animator. Plain data holders: nothing sounds or animates.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip() { }
	}

	// isPlaying stays true after Play until Stop (or, with a clip of known length and no loop, until that much time has passed).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public float time;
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
		public void Play() { playing = true; paused = false; startedAt = Time.time; time = 0f; }
		public void PlayDelayed(float delay) { Play(); startedAt = Time.time + delay; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = true; }
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		bool playing, paused;

		public bool isPlaying { get { return playing && !paused; } }

		ParticleSystem[] All(bool withChildren) { return withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (var p in All(withChildren)) { p.playing = true; p.paused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (var p in All(withChildren)) { p.playing = false; p.paused = false; } }
		public void Pause() { foreach (var p in All(true)) p.paused = true; }
		public void Clear() { }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public AnimationClip() { }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		string playing;

		public bool isPlaying { get { return playing != null; } }
		public bool Play() { playing = clip != null ? clip.name : ""; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
	}

	// Parameters are kept so callers (and tests) can read back what was set; a trigger stays set.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string currentState;
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		public static int StringToHash(string name)
		{
			int h = unchecked((int)2166136261u);
			foreach (char c in name) h = (h ^ c) * 16777619;
			names[h] = name;
			return h;
		}
		static string N(int id) { string n; return names.TryGetValue(id, out n) ? n : "#" + id; }
		T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T); }

		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetTrigger(int id) { SetTrigger(N(id)); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void Play(string stateName) { currentState = stateName; }
		public void Play(string stateName, int layer) { currentState = stateName; }
		public void Play(int stateNameHash) { currentState = N(stateNameHash); }
	}
}
