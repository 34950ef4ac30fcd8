// Stand-in for Unity's engine: Application, scene loading (SceneManager) and AsyncOperation.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		public static List<string> levelNames = new List<string>();
		public static string LastOpenedUrl;
		static string _persistentDataPath;

		public static string loadedLevelName { get; private set; } = "";
		/// <summary>
		/// Fixed to Android and to playing, whatever the host, whereas Unity reports the platform
		/// and play state it runs in.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate = -1;
		public static string persistentDataPath
		{
			get
			{
				if (_persistentDataPath == null)
				{
					var env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					_persistentDataPath = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "racing-game-data") : env;
					Directory.CreateDirectory(_persistentDataPath);
				}
				return _persistentDataPath;
			}
			set { _persistentDataPath = value; }
		}

		public static void OpenURL(string url) { LastOpenedUrl = url; Console.WriteLine("OpenURL: " + url); }

		public static void Quit() { Host.SendAll("OnApplicationQuit", null, false); }
		public static void SendPause(bool paused) { Host.SendAll("OnApplicationPause", paused, true); }
		public static void SendFocus(bool focused) { Host.SendAll("OnApplicationFocus", focused, true); }

		/// <summary>
		/// Runs the whole load within the call, while Unity finishes a non-async load only on the
		/// next frame.
		/// </summary>
		public static void LoadLevel(string name) { Load(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return AsyncOperation.Later(() => Load(name, false)); }

		internal static void Load(string name, bool additive)
		{
			int index = levelNames.IndexOf(name);
			// An unknown name gets the next free index here instead of failing, as a scene missing
			// from the build does in Unity.
			if (index < 0) { levelNames.Add(name); index = levelNames.Count - 1; }
			loadedLevelName = name;
			if (!additive)
				foreach (var go in Host.objects.ToArray())
					if (!go.destroyed && go._transform._parent == null && !go.dontDestroy) Host.DestroyNow(go);
			Time.timeSinceLevelLoad = 0;
			SceneManager.Raise(new Scene(name), additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
			Host.SendAll("OnLevelWasLoaded", index, true);
		}

		internal static void ResetState()
		{
			loadedLevelName = "";
			LastOpenedUrl = null;
			targetFrameRate = -1;
		}
	}

	public class AsyncOperation : CustomYieldInstruction
	{
		Action action;
		bool done;
		public bool allowSceneActivation = true;
		public int priority;
		public event Action<AsyncOperation> completed;
		public override bool keepWaiting { get { return !done; } }

		internal static AsyncOperation Completed() { return new AsyncOperation { done = true }; }
		internal static AsyncOperation Later(Action action)
		{
			var op = new AsyncOperation { action = action };
			Host.pendingLoads.Add(op);
			return op;
		}
		internal void Advance()
		{
			if (!allowSceneActivation) return;
			Host.pendingLoads.Remove(this);
			try { action?.Invoke(); }
			catch (Exception ex) { Host.LogException(ex); }
			done = true;
			completed?.Invoke(this);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		readonly string _name;
		internal Scene(string name) { _name = name; }
		public string name { get { return _name; } }
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		internal static void Raise(Scene scene, LoadSceneMode mode)
		{
			if (sceneLoaded == null) return;
			try { sceneLoaded(scene, mode); }
			catch (Exception ex) { Host.LogException(ex); }
		}
	}
}
