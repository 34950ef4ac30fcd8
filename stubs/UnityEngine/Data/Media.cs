// Stand-in for Unity's engine: AudioClip, AudioSource, AudioListener, ParticleSystem, Animation, Animator. Plain data holders: nothing sounds or animates.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public int channels = 1;
		public int frequency = 44100;
		public AudioClip() { }
	}

	// isPlaying stays true after Play until Stop (or, with a clip of known length and no loop, until that much time has passed).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float spatialBlend;
		public float time;
		bool playing, paused;
		float startedAt;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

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
		public void UnPause() { paused = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startDelay;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public Color startColor = Color.white;
		public int maxParticles = 1000;
		public float emissionRate = 10f;
		public bool enableEmission = true;
		int count;
		bool playing, paused;

		public int particleCount { get { return count; } }
		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing; } }
		public bool IsAlive() { return playing || count > 0; }

		ParticleSystem[] All(bool withChildren) { return withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (var p in All(withChildren)) { p.playing = true; p.paused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (var p in All(withChildren)) { p.playing = false; p.paused = false; } }
		public void Pause() { foreach (var p in All(true)) p.paused = true; }
		public void Clear() { foreach (var p in All(true)) p.count = 0; }
		public void Emit(int n) { count = Math.Min(maxParticles, count + n); }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public AnimationClip() { }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public AnimationClip[] clips = new AnimationClip[0];
		string playing;

		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		public bool Play() { playing = clip != null ? clip.name : ""; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
	}

	// Parameters are kept so callers (and tests) can read back what was set; a trigger stays set.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public bool applyRootMotion;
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
		public void ResetTrigger(string name) { parameters.Remove(name); }
		public void ResetTrigger(int id) { ResetTrigger(N(id)); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetBool(int id, bool value) { SetBool(N(id), value); }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetFloat(int id, float value) { SetFloat(N(id), value); }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetInteger(int id, int value) { SetInteger(N(id), value); }
		public int GetInteger(string name) { return Get<int>(name); }
		public void Play(string stateName) { currentState = stateName; }
		public void Play(string stateName, int layer) { currentState = stateName; }
		public void Play(int stateNameHash) { currentState = N(stateNameHash); }
	}
}
