// Stand-in for Unity's engine: AudioClip, AudioSource, AudioListener, ParticleSystem, Animation, Animator. Plain data holders: nothing sounds or animates.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public int samples;
		public int channels = 1;
		public int frequency = 44100;
		public AudioClip() { }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			var c = new AudioClip();
			c.name = name; c.samples = lengthSamples; c.channels = channels; c.frequency = frequency;
			c.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return c;
		}
	}

	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	// isPlaying stays true after Play until Stop (or, with a clip of known length and no loop, until that much time has passed).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;
		public bool ignoreListenerPause;
		public float spatialBlend;
		public float panStereo;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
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
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); startedAt = Time.time + delay; }
		public void PlayScheduled(double time) { Play(); }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }

	public class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			internal ParticleSystem ps;
			public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
			public float rateOverTimeMultiplier { get { return ps.emissionRate; } set { ps.emissionRate = value; } }
		}
		public struct MainModule
		{
			internal ParticleSystem ps;
			public float duration { get { return ps.duration; } set { ps.duration = value; } }
			public bool loop { get { return ps.loop; } set { ps.loop = value; } }
			public float simulationSpeed { get { return ps.playbackSpeed; } set { ps.playbackSpeed = value; } }
			public Color startColor { get { return ps.startColor; } set { ps.startColor = value; } }
			public float startSizeMultiplier { get { return ps.startSize; } set { ps.startSize = value; } }
			public float startSpeedMultiplier { get { return ps.startSpeed; } set { ps.startSpeed = value; } }
			public float startLifetimeMultiplier { get { return ps.startLifetime; } set { ps.startLifetime = value; } }
			public int maxParticles { get { return ps.maxParticles; } set { ps.maxParticles = value; } }
		}

		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float playbackSpeed = 1f;
		public float startDelay;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public float startRotation;
		public Color startColor = Color.white;
		public float gravityModifier;
		public int maxParticles = 1000;
		public float emissionRate = 10f;
		public bool emissionEnabled = true;
		public bool enableEmission { get { return emissionEnabled; } set { emissionEnabled = value; } }
		public ParticleSystemSimulationSpace simulationSpace;
		public float time;
		public int randomSeed;
		int count;
		bool playing, paused;

		public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
		public MainModule main { get { return new MainModule { ps = this }; } }
		public int particleCount { get { return count; } }
		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing; } }
		public bool isEmitting { get { return isPlaying && emissionEnabled; } }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { return playing || count > 0; }

		IEnumerable<ParticleSystem> All(bool withChildren)
		{
			if (!withChildren || gameObject == null) return new[] { this };
			return GetComponentsInChildren<ParticleSystem>(true);
		}
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (var p in All(withChildren)) { p.playing = true; p.paused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (var p in All(withChildren)) { p.playing = false; p.paused = false; } }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (var p in All(withChildren)) p.paused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (var p in All(withChildren)) p.count = 0; }
		public void Emit(int n) { count = Math.Min(maxParticles, count + n); }
		public void Simulate(float t) { time += t; }
		public void Simulate(float t, bool withChildren) { Simulate(t); }
		public void Simulate(float t, bool withChildren, bool restart) { if (restart) time = 0; Simulate(t); }
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f, weight, length, normalizedTime;
		public bool enabled;
		public WrapMode wrapMode;
		public int layer;
		public AnimationBlendMode blendMode;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public float frameRate = 60f;
		public WrapMode wrapMode;
		public bool legacy = true;
		public AnimationClip() { }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public AnimationClip[] clips = new AnimationClip[0];
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] { get { return State(name, false); } }
		AnimationState State(string name, bool make)
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s))
			{
				AnimationClip c = clip != null && clip.name == name ? clip : Array.Find(clips ?? new AnimationClip[0], x => x != null && x.name == name);
				if (c == null && !make) return null;
				s = new AnimationState { name = name, clip = c, length = c != null ? c.length : 0f };
				states[name] = s;
			}
			return s;
		}
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		public bool Play() { return clip != null ? Play(clip.name) : (playing = "") != null; }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { var s = State(animation, true); s.enabled = true; s.time = 0f; playing = animation; return true; }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Blend(string animation) { Play(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return State(animation, true); }
		public void Stop() { playing = null; foreach (var s in states.Values) s.enabled = false; }
		public void Stop(string name) { if (playing == name) playing = null; var s = State(name, false); if (s != null) s.enabled = false; }
		public void Rewind() { foreach (var s in states.Values) s.time = 0f; }
		public void Sample() { }
		public void AddClip(AnimationClip clip, string newName) { var s = State(newName, true); s.clip = clip; s.length = clip != null ? clip.length : 0f; }
		public void RemoveClip(string name) { states.Remove(name); }
		public int GetClipCount() { return states.Count; }
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}

	public class RuntimeAnimatorController : Object { }

	// Parameters are kept so callers (and tests) can read back what was set.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool applyRootMotion;
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public readonly List<string> triggers = new List<string>();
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

		public void SetTrigger(string name) { triggers.Add(name); parameters[name] = true; }
		public void SetTrigger(int id) { SetTrigger(N(id)); }
		public void ResetTrigger(string name) { triggers.Remove(name); parameters.Remove(name); }
		public void ResetTrigger(int id) { ResetTrigger(N(id)); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetBool(int id, bool value) { SetBool(N(id), value); }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public bool GetBool(int id) { return GetBool(N(id)); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetFloat(int id, float value) { SetFloat(N(id), value); }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public float GetFloat(int id) { return GetFloat(N(id)); }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetInteger(int id, int value) { SetInteger(N(id), value); }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
		public int GetInteger(int id) { return GetInteger(N(id)); }
		public void Play(string stateName) { currentState = stateName; }
		public void Play(string stateName, int layer) { currentState = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
		public void Play(int stateNameHash) { currentState = N(stateNameHash); }
		public void CrossFade(string stateName, float transitionDuration) { currentState = stateName; }
		public void Rebind() { parameters.Clear(); triggers.Clear(); currentState = null; }
	}
}
