// Stand-in for Unity's engine: PlayerPrefs kept in <persistentDataPath>/prefs.json, and LayerMask read from Resources/Settings/Layers.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Store store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		static Store S
		{
			get
			{
				if (store == null)
				{
					try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
					catch (Exception ex) { Console.Error.WriteLine("PlayerPrefs: " + ex.Message); }
					if (store == null) store = new Store();
				}
				return store;
			}
		}

		internal static void Reload() { store = null; }

		public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); S.strings[key] = value ?? ""; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { return S.ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return S.floats.TryGetValue(key, out var v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return S.strings.TryGetValue(key, out var v) ? v : defaultValue; }
		public static bool HasKey(string key) { return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key); }
		static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

		public static void Save()
		{
			try
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(FilePath, JsonSerializer.Serialize(S));
			}
			catch (Exception ex) { Console.Error.WriteLine("PlayerPrefs: " + ex.Message); }
		}
	}

	public struct LayerMask
	{
		int m_Mask;
		static Dictionary<string, int> layers;

		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		static Dictionary<string, int> Layers
		{
			get
			{
				if (layers != null) return layers;
				layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
				var file = Path.Combine(AppContext.BaseDirectory, "Resources", "Settings", "Layers.json");
				try
				{
					if (File.Exists(file))
						using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
							foreach (var p in doc.RootElement.GetProperty("layers").EnumerateObject()) layers[p.Name] = p.Value.GetInt32();
				}
				catch (Exception ex) { Console.Error.WriteLine("Layers.json: " + ex.Message); }
				return layers;
			}
		}

		public static int NameToLayer(string layerName) { return layerName != null && Layers.TryGetValue(layerName, out var l) ? l : -1; }
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}
}
