// Stand-in for Unity's engine: GameObject (components, activation, tags, layers, messages, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform _transform;
		internal bool _active = true;
		internal bool inScene;
		internal bool dontDestroy;
		int _layer;
		/// <summary>
		/// Any string can be assigned as the tag here, unlike Unity, which throws when the tag is
		/// not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (var t in components)
				if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			_transform = rect ? new RectTransform() : new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
			if (!Host.buildingTemplate) { inScene = true; Host.objects.Add(this); }
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any value is stored as the layer here, unlike Unity, which logs an error for a layer
		/// outside 0 to 31.
		/// </summary>
		public int layer { get { return _layer; } set { _layer = value; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy
		{
			get
			{
				for (var t = _transform; t != null; t = t._parent)
					if (!t.gameObject._active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool before = activeInHierarchy;
			_active = value;
			bool after = activeInHierarchy;
			if (before != after) Host.ActiveChanged(this, after);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return AddComponent(type, true); }
		internal Component AddComponent(Type type, bool require)
		{
			if (type == typeof(Transform)) return _transform;
			if (type == typeof(RectTransform))
			{
				if (_transform is RectTransform) return _transform;
				var rt = new RectTransform();
				rt.CopyFrom(_transform);
				components[components.IndexOf(_transform)] = rt;
				_transform = rt;
				return rt;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rtp in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (rtp != null && (require || rtp == typeof(RectTransform)) && !rtp.IsAbstract && GetComponent(rtp) == null) AddComponent(rtp);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Cloner.FillDefaults(c);
			if (inScene && activeInHierarchy) Host.Awaken(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var r = new List<T>();
			GetComponents(r);
			return r.ToArray();
		}
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (var c in components)
				if (c is T t && !c.destroyed) results.Add(t);
		}

		internal void Collect<T>(List<T> r, Type type, bool includeInactive, bool children, bool first)
		{
			for (var go = this; go != null; go = go._transform._parent == null ? null : go._transform._parent.gameObject)
			{
				if (children) { go.CollectDown(r, type, includeInactive, first); return; }
				if (includeInactive || go.activeInHierarchy)
					foreach (var c in go.components)
						if (!c.destroyed && type.IsInstanceOfType(c)) { r.Add((T)(object)c); if (first) return; }
			}
		}
		void CollectDown<T>(List<T> r, Type type, bool includeInactive, bool first)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) { r.Add((T)(object)c); if (first) return; }
			foreach (var ch in _transform.children.ToArray())
			{
				if (first && r.Count > 0) return;
				ch.gameObject.CollectDown(r, type, includeInactive, first);
			}
		}
		T One<T>(Type type, bool includeInactive, bool children)
		{
			var r = new List<T>();
			Collect(r, type, includeInactive, children, true);
			return r.Count > 0 ? r[0] : default(T);
		}

		public T GetComponentInChildren<T>() { return One<T>(typeof(T), false, true); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var r = new List<T>();
			Collect(r, typeof(T), includeInactive, true, false);
			return r.ToArray();
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false); }
		/// <summary>
		/// The options argument is ignored, and a message that no component handles is dropped
		/// silently, unlike Unity, which by default logs an error unless DontRequireReceiver is
		/// passed.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, true); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}
}
