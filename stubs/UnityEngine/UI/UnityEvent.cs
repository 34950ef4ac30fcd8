// Stand-in for Unity Events: UnityEvent with runtime listeners and serialized persistent calls (wired in JSON views).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	/// <summary>
	/// Unlike Unity, which runs a persistent call only on its own target, this stub tries a
	/// GameObject target that lacks the method on each of its components and calls the method on
	/// every component that has it.
	/// </summary>
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class PersistentCall
	{
		public UnityEngine.Object target;
		public string method;
		public string argument;
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] public List<PersistentCall> calls = new List<PersistentCall>();

		public int GetPersistentEventCount() { return calls == null ? 0 : calls.Count; }

		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// Calls each persistent call's method by name; a GameObject target also reaches its components' methods.
		protected void InvokePersistent(object[] dynamicArgs)
		{
			if (calls == null) return;
			foreach (var call in calls.ToArray())
			{
				if (call == null || call.target == null || string.IsNullOrEmpty(call.method)) continue;
				if (Call(call.target, call, dynamicArgs)) continue;
				var go = call.target as GameObject;
				if (go == null) { Debug.LogWarning("UnityEvent: no method " + call.method + " on " + call.target); continue; }
				foreach (var c in go.GetComponents<Component>())
					if (c != null) Call(c, call, dynamicArgs);
			}
		}

		static bool Call(object target, PersistentCall call, object[] dynamicArgs)
		{
			MethodInfo best = null;
			for (var t = target.GetType(); t != null && best == null; t = t.BaseType)
				foreach (var m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
				{
					if (m.Name != call.method || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n > 1) continue;
					if (best == null) best = m;
					bool wanted = call.argument != null || dynamicArgs.Length > 0 ? n == 1 : n == 0;
					if (wanted) { best = m; break; }
				}
			if (best == null) return false;
			var ps = best.GetParameters();
			object[] args = new object[0];
			if (ps.Length == 1)
			{
				var pt = ps[0].ParameterType;
				if (call.argument == null && dynamicArgs.Length > 0 && (dynamicArgs[0] == null || pt.IsInstanceOfType(dynamicArgs[0])))
					args = new object[] { dynamicArgs[0] };
				else
					args = new object[] { Convert(call.argument, pt) };
			}
			best.Invoke(target, args);
			return true;
		}

		static object Convert(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (string.IsNullOrEmpty(s)) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return bool.Parse(s);
			if (typeof(IConvertible).IsAssignableFrom(t))
				return System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
			return null;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] List<UnityAction> listeners;
		List<UnityAction> L { get { return listeners ?? (listeners = new List<UnityAction>()); } }

		public void AddListener(UnityAction call) { L.Add(call); }

		public void Invoke()
		{
			InvokePersistent(new object[0]);
			foreach (var l in L.ToArray()) l();
		}
	}

	/// <summary>
	/// Unlike Unity's UnityEvent&lt;T0&gt;, this stub has no AddListener, so its listener list
	/// stays empty and Invoke runs only the persistent calls.
	/// </summary>
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] List<UnityAction<T0>> listeners;
		List<UnityAction<T0>> L { get { return listeners ?? (listeners = new List<UnityAction<T0>>()); } }

		public void Invoke(T0 arg0)
		{
			InvokePersistent(new object[] { arg0 });
			foreach (var l in L.ToArray()) l(arg0);
		}
	}
}
