// Stand-in for Unity's engine: Transform (hierarchy, local/world TRS) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 lp = new Vector3(0, 0, 0);
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = new Vector3(1, 1, 1);

		internal Transform() { }

		internal void CopyFrom(Transform t)
		{
			gameObject = t.gameObject; lp = t.lp; lr = t.lr; ls = t.ls; _parent = t._parent; children = t.children;
			foreach (var c in children) c._parent = this;
			if (_parent != null) _parent.children[_parent.children.IndexOf(t)] = this;
		}

		internal virtual void CopyLocal(Transform src) { lp = src.lp; lr = src.lr; ls = src.ls; }

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			if (p != null && p.IsChildOf(this)) return;
			Vector3 wp = position, sc = lossyScale; Quaternion wr = rotation;
			var go = gameObject;
			bool before = go.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				ls = p == null ? sc : Div(sc, p.lossyScale);
			}
			bool after = go.activeInHierarchy;
			if (before != after && go.inScene) Host.ActiveChanged(go, after);
		}

		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public bool IsChildOf(Transform p)
		{
			for (var t = this; t != null; t = t._parent) if (t == p) return true;
			return false;
		}
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				if (part == "") continue;
				if (part == "..") { t = t._parent; if (t == null) return null; continue; }
				Transform found = null;
				foreach (var c in t.children) if (c.gameObject.name == part && !c.destroyed) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return _parent == null ? lp : _parent.TransformPoint(lp); }
			set { lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? lr : _parent.rotation * lr; }
			set { lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? ls : Mul(_parent.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				var m = Matrix4x4.TRS(lp, lr, ls);
				return _parent == null ? m : _parent.localToWorldMatrix * m;
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = lr * Mul(ls, p) + lp;
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = _parent == null ? p : _parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (v - lp), ls);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) lr = lr * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var d = worldPosition - position;
			if (d.x == 0 && d.y == 0 && d.z == 0) return;
			rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	public class RectTransform : Transform
	{
		internal float amx = .5f, amy = .5f, aMx = .5f, aMy = .5f, px = .5f, py = .5f, sx = 100, sy = 100;

		internal RectTransform() { }

		internal override void CopyLocal(Transform src)
		{
			base.CopyLocal(src);
			var r = src as RectTransform;
			if (r == null) return;
			amx = r.amx; amy = r.amy; aMx = r.aMx; aMy = r.aMy; px = r.px; py = r.py; sx = r.sx; sy = r.sy;
		}

		Rect ParentRect { get { var p = _parent as RectTransform; return p == null ? new Rect(0, 0, 0, 0) : p.rect; } }
		float RefX { get { var r = ParentRect; return r.x + (amx + (aMx - amx) * px) * r.width; } }
		float RefY { get { var r = ParentRect; return r.y + (amy + (aMy - amy) * py) * r.height; } }

		public Vector2 anchorMin { get { return new Vector2(amx, amy); } set { amx = value.x; amy = value.y; } }
		public Vector2 anchorMax { get { return new Vector2(aMx, aMy); } set { aMx = value.x; aMy = value.y; } }
		public Vector2 pivot { get { return new Vector2(px, py); } set { px = value.x; py = value.y; } }
		public Vector2 sizeDelta { get { return new Vector2(sx, sy); } set { sx = value.x; sy = value.y; } }
		public Vector2 anchoredPosition
		{
			get { return new Vector2(lp.x - RefX, lp.y - RefY); }
			set { lp = new Vector3(RefX + value.x, RefY + value.y, lp.z); }
		}
		public Vector3 anchoredPosition3D
		{
			get { var a = anchoredPosition; return new Vector3(a.x, a.y, lp.z); }
			set { anchoredPosition = new Vector2(value.x, value.y); lp = new Vector3(lp.x, lp.y, value.z); }
		}
		public Rect rect
		{
			get
			{
				var r = ParentRect;
				float w = sx + (aMx - amx) * r.width, h = sy + (aMy - amy) * r.height;
				return new Rect(-px * w, -py * h, w, h);
			}
		}
	}
}
