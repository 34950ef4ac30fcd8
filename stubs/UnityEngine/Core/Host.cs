// Stand-in for Unity's engine: the frame loop the host drives (Host.Step), lifecycle messages, destroys, Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static event Action Ticking;
		public static event Action Resetting;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Behaviour> pendingStart = new List<Behaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<KeyValuePair<Object, float>> delayedDestroy = new List<KeyValuePair<Object, float>>();
		internal static List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
		internal static bool buildingTemplate;
		static float fixedAccum;

		internal class InvokeEntry { public MonoBehaviour target; public string method; public float due, repeat; }

		public static void Step(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += seconds;
			Time.realtimeSinceStartup += seconds;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.frameCount++;

			foreach (var op in pendingLoads.ToArray()) op.Advance();

			RunStarts();
			float dt = Time.deltaTime;
			fixedAccum += Math.Min(dt, Time.maximumDeltaTime);
			while (Time.fixedDeltaTime > 0 && fixedAccum >= Time.fixedDeltaTime)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Each("FixedUpdate");
				Joint.FollowAll();
			}
			Time.deltaTime = dt;
			Each("Update");

			foreach (var inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || Time.time < inv.due) continue;
				if (!inv.target) { invokes.Remove(inv); continue; }
				if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
				Call(inv.target, inv.method);
			}

			foreach (var co in coroutines.ToArray()) if (!co.endOfFrame) co.Tick(false);
			coroutines.RemoveAll(c => c.done);

			if (Ticking != null)
				foreach (Action a in Ticking.GetInvocationList())
				{
					try { a(); }
					catch (Exception ex) { LogException(ex); }
				}
			Each("LateUpdate");
			foreach (var co in coroutines.ToArray()) if (co.endOfFrame) co.Tick(true);
			coroutines.RemoveAll(c => c.done);

			foreach (var d in delayedDestroy.ToArray())
				if (Time.time >= d.Value) { delayedDestroy.Remove(d); pendingDestroy.Add(d.Key); }
			while (pendingDestroy.Count > 0)
			{
				var list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			Input.EndFrame();
		}

		public static void Reset(string persistentDataPath = null)
		{
			foreach (var go in objects.ToArray()) if (go._transform._parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); pendingStart.Clear(); coroutines.Clear(); invokes.Clear();
			pendingDestroy.Clear(); delayedDestroy.Clear(); pendingLoads.Clear();
			fixedAccum = 0;
			Resources.ClearCache();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.ResetState();
			if (persistentDataPath == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "racing-game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(persistentDataPath);
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Reload();
			Resetting?.Invoke();
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10 && pendingStart.Count > 0; pass++)
			{
				bool any = false;
				foreach (var b in pendingStart.ToArray())
				{
					if (b.destroyed) { RemoveRef(pendingStart, b); continue; }
					if (!b._enabled || !b.gameObject.activeInHierarchy) continue;
					RemoveRef(pendingStart, b);
					b.started = true;
					any = true;
					Call(b, "Start");
				}
				if (!any) break;
			}
		}

		static void Each(string message)
		{
			foreach (var b in behaviours.ToArray())
				if (b.started && !b.destroyed && b._enabled && b.gameObject.activeInHierarchy && Find(b.GetType(), message, false) != null)
					Call(b, message);
		}

		// lifecycle
		internal static void Awaken(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			var b = c as Behaviour;
			if (b != null) { behaviours.Add(b); pendingStart.Add(b); }
			Call(c, "Awake");
			if (b != null && b._enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (!go.inScene) return;
			if (active) Activate(go);
			else Deactivate(go);
		}
		internal static void Activate(GameObject go)
		{
			if (go.destroyed || !go._active) return;
			foreach (var c in go.components.ToArray())
			{
				if (c.destroyed || !go.activeInHierarchy) continue;
				if (!c.awoken) Awaken(c);
				else if (c is Behaviour b && b._enabled) Call(b, "OnEnable");
			}
			foreach (var ch in go._transform.children.ToArray()) Activate(ch.gameObject);
		}
		static void Deactivate(GameObject go, bool root = true)
		{
			if (go.destroyed || (!root && !go._active)) return;
			foreach (var c in go.components.ToArray())
			{
				if (c is Behaviour b && b.awoken && b._enabled && !b.destroyed) Call(b, "OnDisable");
				if (c is MonoBehaviour m) StopRoutines(m);
			}
			foreach (var ch in go._transform.children.ToArray()) Deactivate(ch.gameObject, false);
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (t > 0) delayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.inScene && go.activeInHierarchy) Deactivate(go);
				Kill(go);
				var p = go._transform._parent;
				if (p != null) RemoveRef(p.children, go._transform);
				go._transform._parent = null;
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.awoken && b._enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				KillComponent(c);
				RemoveRef(c.gameObject.components, c);
			}
			else obj.destroyed = true;
		}
		static void Kill(GameObject go)
		{
			foreach (var ch in go._transform.children.ToArray()) Kill(ch.gameObject);
			foreach (var c in go.components.ToArray()) KillComponent(c);
			go.destroyed = true;
			RemoveRef(objects, go);
		}
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(e => ReferenceEquals(e, item));
			if (i >= 0) list.RemoveAt(i);
		}
		static void KillComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			if (c is Behaviour b) { RemoveRef(behaviours, b); RemoveRef(pendingStart, b); }
			if (c is MonoBehaviour m) { StopRoutines(m); invokes.RemoveAll(i => i.target == m); }
		}

		// messages
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static MethodInfo Find(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			if (methods.TryGetValue(key, out var found)) return found;
			MethodInfo m0 = null, m1 = null;
			for (var t = type; t != null && t != typeof(object) && (m0 == null || m1 == null); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && m0 == null) m0 = m;
					else if (n == 1 && m1 == null) m1 = m;
				}
			found = withArg ? (m1 ?? m0) : (m0 ?? m1);
			methods[key] = found;
			return found;
		}

		internal static bool Call(Component target, string name, object arg = null, bool hasArg = false)
		{
			var m = Find(target.GetType(), name, hasArg);
			if (m == null) return false;
			try
			{
				object[] args = null;
				var ps = m.GetParameters();
				if (ps.Length == 1)
				{
					var pt = ps[0].ParameterType;
					if (arg != null && !pt.IsInstanceOfType(arg))
					{
						try { arg = Convert.ChangeType(arg, pt); } catch { arg = null; }
					}
					if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
					args = new[] { arg };
				}
				var r = m.Invoke(target, args);
				if (r is IEnumerator e && target is MonoBehaviour mb && mb.gameObject.activeInHierarchy) StartRoutine(mb, e, null);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
			catch (Exception ex) { LogException(ex); }
			return true;
		}
		internal static void LogException(Exception ex) { Console.Error.WriteLine(ex); }

		internal static void Send(GameObject go, string name, object arg, bool hasArg)
		{
			foreach (var c in go.components.ToArray())
				if (!c.destroyed && !(c is Transform)) Call(c, name, arg, hasArg);
		}

		internal static void SendAll(string name, object arg, bool hasArg)
		{
			foreach (var b in behaviours.ToArray())
				if (!b.destroyed && b is MonoBehaviour && b.gameObject.activeInHierarchy) Call(b, name, arg, hasArg);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, Coroutine parent)
		{
			var co = new Coroutine { owner = owner, root = routine };
			coroutines.Add(co);
			co.Tick(false);
			return co;
		}
		internal static void StopRoutines(MonoBehaviour m) { foreach (var c in coroutines) if (c.owner == m) c.Stop(); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal bool done, endOfFrame;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		float resumeAt;

		/// <summary>
		/// Stopping a coroutine here also stops the coroutine it is waiting on, unlike Unity, where
		/// an awaited coroutine keeps running after its caller is stopped.
		/// </summary>
		internal void Stop() { done = true; if (wait is Coroutine c) c.Stop(); }

		bool Waiting()
		{
			if (wait == null) return false;
			if (wait is WaitForSeconds) return Time.time < resumeAt;
			if (wait is WaitForSecondsRealtime) return Time.realtimeSinceStartup < resumeAt;
			if (wait is Coroutine c) return !c.done;
			if (wait is CustomYieldInstruction y) return y.keepWaiting;
			return false;
		}

		internal void Tick(bool eof)
		{
			if (done) return;
			if (!owner || !owner.gameObject.activeInHierarchy) { Stop(); return; }
			if (stack.Count == 0) stack.Push(root);
			else if (eof) endOfFrame = false;
			else if (Waiting()) return;
			wait = null;
			while (true)
			{
				var e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Host.LogException(ex); done = true; return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { done = true; return; }
					continue;
				}
				var y = e.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
				wait = y;
				if (y is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
				else if (y is WaitForSecondsRealtime wr) resumeAt = Time.realtimeSinceStartup + wr.seconds;
				else if (y is WaitForEndOfFrame) endOfFrame = true;
				return;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
	/// <summary>
	/// There is no constructor that takes a time, so seconds can be set only from inside this
	/// assembly, unlike Unity, whose WaitForSecondsRealtime takes its time in the constructor.
	/// </summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		internal float seconds;
		float until = -1;
		public override bool keepWaiting
		{
			// The target time is fixed on the first check and never cleared, so yielding the same
			// instance a second time ends at once, unlike Unity, which resets it when the wait
			// finishes so the instance can be reused.
			get { if (until < 0) until = Time.realtimeSinceStartup + seconds; return Time.realtimeSinceStartup < until; }
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float fixedTime { get; internal set; }
		/// <summary>
		/// This advances only by the seconds passed to Host.Step and ignores the time scale, unlike
		/// Unity, where it follows the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 1f / 3f;
		static float _timeScale = 1f;
		public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0f, value); } }

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = fixedTime = realtimeSinceStartup = timeSinceLevelLoad = 0;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 1f / 3f;
			_timeScale = 1f;
		}
	}
}
