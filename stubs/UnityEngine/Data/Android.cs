// Stand-in for Unity's engine: the Android Java bridge (AndroidJavaClass, AndroidJavaObject) as a device stand-in answering from AndroidDevice's settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// The stand-in device: what the Java side reports.
	public static class AndroidDevice
	{
		public static string PackageName = Environment.GetEnvironmentVariable("UNITY_ANDROID_PACKAGE") is string p && p.Length > 0 ? p : "com.example.racing";
		public static string VersionName = "1.0";
		public static int VersionCode = 1;
		// Other apps installed on the device (the game's own package always counts as installed).
		public static readonly List<string> InstalledPackages = new List<string>();

		public static bool IsInstalled(string packageName) { return packageName == PackageName || InstalledPackages.Contains(packageName); }
	}

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			if (className == "android.content.Intent" && args != null && args.Length > 0 && args[0] is string) fields["action"] = args[0];
		}

		static AndroidJavaObject Make(string className, params KeyValuePair<string, object>[] values)
		{
			var o = new AndroidJavaObject(className);
			foreach (var v in values) o.fields[v.Key] = v.Value;
			return o;
		}
		static KeyValuePair<string, object> F(string name, object value) { return new KeyValuePair<string, object>(name, value); }

		static T As<T>(object value)
		{
			if (value == null) return default(T);
			if (value is T) return (T)value;
			return (T)Convert.ChangeType(value, typeof(T));
		}

		// Answers the calls the game makes; anything else returns null/0.
		protected virtual object Invoke(string method, object[] args)
		{
			string arg0 = args != null && args.Length > 0 ? args[0] as string : null;
			switch (className + "." + method)
			{
				case "android.app.Activity.getPackageName":
				case "android.content.Context.getPackageName":
					return AndroidDevice.PackageName;
				case "android.app.Activity.getPackageManager":
				case "android.content.Context.getPackageManager":
					return new AndroidJavaObject("android.content.pm.PackageManager");
				case "android.app.Activity.getApplicationContext":
					return Make("android.content.Context");
				case "android.content.pm.PackageManager.getPackageInfo":
					if (arg0 == null || !AndroidDevice.IsInstalled(arg0))
						throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + arg0);
					bool own = arg0 == AndroidDevice.PackageName;
					return Make("android.content.pm.PackageInfo", F("packageName", arg0), F("versionName", own ? AndroidDevice.VersionName : "1.0"), F("versionCode", own ? AndroidDevice.VersionCode : 1));
				case "android.content.pm.PackageManager.getLaunchIntentForPackage":
					return arg0 != null && AndroidDevice.IsInstalled(arg0) ? Make("android.content.Intent", F("action", "android.intent.action.MAIN"), F("package", arg0)) : null;
				case "android.content.Intent.setAction":
					fields["action"] = arg0; return this;
				case "android.content.Intent.setPackage":
					fields["package"] = arg0; return this;
				case "android.content.Intent.getPackage":
					object pk; return fields.TryGetValue("package", out pk) ? pk : null;
			}
			// Unity throws AndroidJavaException for a Java method that does not exist; this stub
			// returns null instead, so Call<T> quietly gives default(T).
			return null;
		}

		public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, args)); }

		public T Get<T>(string fieldName) { object v; return fields.TryGetValue(fieldName, out v) ? As<T>(v) : default(T); }
		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return As<T>(new AndroidJavaObject("android.app.Activity"));
			// Any other static field gives default(T) in this stub, whereas Unity throws
			// AndroidJavaException when the Java field does not exist.
			return default(T);
		}
		/// <summary>
		/// Does nothing in this stub; in Unity, Dispose releases the underlying Java reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
