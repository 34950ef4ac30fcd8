// Stand-in for Unity's engine: Debug (to the console), SystemInfo, Touch, KeyCode, RuntimePlatform, NetworkView.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
		/// <summary>
		/// Does nothing in this stub; in Unity, Debug.Break pauses the Editor.
		/// </summary>
		public static void Break() { }
	}

	public static class SystemInfo
	{
		static string id;
		// Stable for this machine and user: a hash of their names.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id == null)
				{
					var hash = MD5.HashData(Encoding.UTF8.GetBytes("racing-standin/" + Environment.MachineName + "/" + Environment.UserName));
					id = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return id;
			}
		}
		public static string deviceModel = "Stand-in Android Device";
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem = "Android OS 10 / API-29 (stand-in)";
		public static bool supportsImageEffects = true;
	}

	public enum TouchPhase { Began = 0, Moved = 1 }

	// The host fills these in and hands them to Input.SetTouches.
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Escape = 27,
		A = 97, D = 100, F = 102, G = 103, S = 115,
		DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8, Android = 11,
		WP8Player = 18, WSAPlayerARM = 21
	}

	public class NetworkView : Behaviour
	{
	}
}
