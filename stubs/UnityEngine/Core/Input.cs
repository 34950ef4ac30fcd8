// Stand-in for Unity's engine: Input and Screen, with host-only setters.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		/// <summary>
		/// Key and touch state comes only from SetKey and SetTouches, never from a device as in
		/// Unity.
		/// </summary>
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Touch[] _touches = new Touch[0];

		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }

		public static Touch GetTouch(int index) { return _touches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		// host only
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown && held.Add(key)) down.Add(key);
			else if (!isDown && held.Remove(key)) up.Add(key);
		}
		public static void SetTouches(params Touch[] touches) { _touches = touches ?? new Touch[0]; }

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset()
		{
			held.Clear(); EndFrame();
			_touches = new Touch[0];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size stays 1280 by 720 unless SetSize changes it, unlike Unity, which reports the
		/// real window.
		/// </summary>
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static float dpi = 320f;
		public static int sleepTimeout = SleepTimeout.SystemSetting;

		// host only
		public static void SetSize(int w, int h) { width = w; height = h; }
		internal static void Reset() { width = 1280; height = 720; dpi = 320f; sleepTimeout = SleepTimeout.SystemSetting; }
	}
}
