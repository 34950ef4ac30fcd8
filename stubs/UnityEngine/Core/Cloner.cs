// Stand-in for Unity's engine: Instantiate's deep copy and the serializer's defaults for null fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Assembly stubs = typeof(Object).Assembly;
		static readonly Dictionary<(Type, bool), FieldInfo[]> fieldCache = new Dictionary<(Type, bool), FieldInfo[]>();
		static readonly object Skip = new object();

		static bool IsCoreBase(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
		}

		internal static bool IsStandIn(FieldInfo f) { return f.DeclaringType.Assembly == stubs; }

		// serializedOnly: the fields Unity serializes; otherwise stand-in types also give all their instance fields.
		internal static FieldInfo[] Fields(Type type, bool serializedOnly)
		{
			var key = (type, serializedOnly);
			if (fieldCache.TryGetValue(key, out var r)) return r;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && !IsCoreBase(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), true);
					if (serialized || (!serializedOnly && IsStandIn(f) && !typeof(Delegate).IsAssignableFrom(f.FieldType))) list.Add(f);
				}
			r = list.ToArray();
			fieldCache[key] = r;
			return r;
		}

		internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool IsDataClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == stubs) && (!t.IsGenericType || IsList(t))
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		internal static void FillDefaults(object obj, int depth = 0)
		{
			if (depth > 7) return;
			foreach (var f in Fields(obj.GetType(), true))
			{
				var ft = f.FieldType;
				var val = f.GetValue(obj);
				if (val == null)
				{
					if (ft.IsArray && ft.GetArrayRank() == 1) val = Array.CreateInstance(ft.GetElementType(), 0);
					else if (IsList(ft) || (IsDataClass(ft) && ft.IsDefined(typeof(SerializableAttribute), false))) val = Activator.CreateInstance(ft, true);
					else continue;
					f.SetValue(obj, val);
				}
				if (!IsList(ft) && !ft.IsArray && IsDataClass(val.GetType()) && val.GetType().IsDefined(typeof(SerializableAttribute), false)) FillDefaults(val, depth + 1);
			}
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
			var t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (depth > 10) return Skip;
			if (v is Array a && a.Rank == 1)
			{
				bool del = typeof(Delegate).IsAssignableFrom(t.GetElementType());
				var r = Array.CreateInstance(t.GetElementType(), del ? 0 : a.Length);
				// An element that cannot be copied keeps its original reference in the new array,
				// whereas Unity leaves an array of a non-serializable class out of the copy.
				for (int i = 0; i < r.Length; i++) { var x = Copy(a.GetValue(i), map, depth + 1); r.SetValue(x == Skip ? a.GetValue(i) : x, i); }
				return r;
			}
			if (IsList(t))
			{
				var r = (IList)Activator.CreateInstance(t);
				if (!typeof(Delegate).IsAssignableFrom(t.GetGenericArguments()[0]))
					foreach (var e in (IList)v) { var x = Copy(e, map, depth + 1); r.Add(x == Skip ? e : x); }
				return r;
			}
			if (IsDataClass(t))
			{
				var r = Activator.CreateInstance(t, true);
				CopyFields(v, r, map, depth + 1);
				return r;
			}
			// The clone gets a new dictionary holding the same entries, with keys kept and Object
			// values remapped to their copies. Unity does not serialize dictionaries, so its
			// Instantiate does not carry their contents over.
			if (v is IDictionary d && t.IsGenericType && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var r = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in d) r[e.Key] = e.Value is Object eo && map.TryGetValue(eo, out var ec) ? ec : e.Value;
				return r;
			}
			return Skip;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in Fields(src.GetType(), false))
			{
				var v = f.GetValue(src);
				var nv = Copy(v, map, depth);
				if (nv == Skip) { if (IsStandIn(f)) f.SetValue(dst, v); continue; }
				f.SetValue(dst, nv);
			}
		}

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original is Component oc ? oc.gameObject : null);
			if ((object)srcGo == null)
			{
				var copy = original.ShallowCopy();
				CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			bool was = Host.buildingTemplate;
			Host.buildingTemplate = true;
			GameObject root;
			try { root = CopyTree(srcGo, map, pairs); }
			finally { Host.buildingTemplate = was; }
			foreach (var p in pairs)
			{
				CopyFields(p.Key, p.Value, map, 0);
				FillDefaults(p.Value);
			}
			root.name = srcGo.name + "(Clone)";
			var rt = root._transform;
			if (parent != null) { rt._parent = parent; parent.children.Add(rt); }
			if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
			else if (parent == null || worldStays) { rt.position = srcGo._transform.position; rt.rotation = srcGo._transform.rotation; }
			if (!was) Register(root);
			if (!was && root.activeInHierarchy) Host.Activate(root);
			return original is GameObject ? root : map[original];
		}

		static void Register(GameObject go)
		{
			go.inScene = true;
			Host.objects.Add(go);
			foreach (var ch in go._transform.children) Register(ch.gameObject);
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name, src._transform is RectTransform);
			go._active = src._active; go.layer = src.layer; go.tag = src.tag; go.isStatic = src.isStatic; go.hideFlags = src.hideFlags;
			go._transform.CopyLocal(src._transform);
			map[src] = go;
			map[src._transform] = go._transform;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				nc.hideFlags = c.hideFlags;
				if (c is Behaviour b) ((Behaviour)nc)._enabled = b._enabled;
				go.components.Add(nc);
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (var ch in src._transform.children)
			{
				if (ch.destroyed) continue;
				var cg = CopyTree(ch.gameObject, map, pairs);
				cg._transform._parent = go._transform;
				go._transform.children.Add(cg._transform);
			}
			return go;
		}
	}
}
