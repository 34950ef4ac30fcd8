// Stand-in for Unity's engine: AnimationCurve and Keyframe (cubic Hermite between keys).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
	}

	/// <summary>
	/// Only three of Unity's wrap modes are defined, and Once and Clamp have no member here. In
	/// Evaluate, any mode other than Loop and PingPong holds the end key.
	/// </summary>
	public enum WrapMode { Loop = 2, PingPong = 4, ClampForever = 8 }

	// In resource files: {"keys": [{"time": 0, "value": 0, "inTangent": 0, "outTangent": 1}, ...]}.
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];
		public WrapMode preWrapMode = WrapMode.ClampForever;
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Sort(); }

		public int length { get { return keys == null ? 0 : keys.Length; } }

		void Sort() { Array.Sort(keys, (a, b) => a.time.CompareTo(b.time)); }

		public float Evaluate(float time)
		{
			int n = length;
			if (n == 0) return 0f;
			if (n == 1) return keys[0].value;
			float start = keys[0].time, end = keys[n - 1].time, span = end - start;
			if (time < start || time > end)
			{
				var mode = time < start ? preWrapMode : postWrapMode;
				if (mode == WrapMode.Loop && span > 0f) time = start + Mathf.Repeat(time - start, span);
				else if (mode == WrapMode.PingPong && span > 0f) time = start + Mathf.PingPong(time - start, span);
				else return time < start ? keys[0].value : keys[n - 1].value;
			}
			int i = 0;
			while (i < n - 2 && time > keys[i + 1].time) i++;
			Keyframe k0 = keys[i], k1 = keys[i + 1];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
			float m0 = k0.outTangent * dt, m1 = k1.inTangent * dt;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * m1;
		}
	}
}
