// Stand-in for Unity's engine: Mesh (real bounds, normals and CombineMeshes), CombineInstance, BoneWeight.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct BoneWeight
	{
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	// Array properties hand out the mesh's own arrays (no copies); assign to change them.
	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector4[] m_Tangents = new Vector4[0];
		Vector2[] m_UV = new Vector2[0], m_UV2 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		BoneWeight[] m_BoneWeights = new BoneWeight[0];
		Matrix4x4[] m_Bindposes = new Matrix4x4[0];
		List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
		public Bounds bounds;

		public Mesh() { }

		public int vertexCount { get { return m_Vertices.Length; } }
		public Vector3[] vertices { get { return m_Vertices; } set { m_Vertices = value ?? new Vector3[0]; } }
		public Vector3[] normals { get { return m_Normals; } set { m_Normals = value ?? new Vector3[0]; } }
		public Vector4[] tangents { get { return m_Tangents; } set { m_Tangents = value ?? new Vector4[0]; } }
		public Vector2[] uv { get { return m_UV; } set { m_UV = value ?? new Vector2[0]; } }
		public Vector2[] uv2 { get { return m_UV2; } set { m_UV2 = value ?? new Vector2[0]; } }
		public Color32[] colors32
		{
			get { var r = new Color32[m_Colors.Length]; for (int i = 0; i < r.Length; i++) r[i] = m_Colors[i]; return r; }
			set { m_Colors = new Color[value == null ? 0 : value.Length]; for (int i = 0; i < m_Colors.Length; i++) m_Colors[i] = value[i]; }
		}
		public BoneWeight[] boneWeights { get { return m_BoneWeights; } set { m_BoneWeights = value ?? new BoneWeight[0]; } }
		public Matrix4x4[] bindposes { get { return m_Bindposes; } set { m_Bindposes = value ?? new Matrix4x4[0]; } }

		public int[] triangles
		{
			get
			{
				if (m_SubMeshes.Count == 1) return m_SubMeshes[0];
				var all = new List<int>();
				foreach (var s in m_SubMeshes) all.AddRange(s);
				return all.ToArray();
			}
			set { m_SubMeshes = new List<int[]> { value ?? new int[0] }; RecalculateBounds(); }
		}

		public void Clear() { Clear(true); }
		/// <summary>
		/// keepVertexLayout is ignored here, and every array is simply emptied. In Unity, it
		/// decides whether the vertex attribute layout is kept for the next data assigned.
		/// </summary>
		public void Clear(bool keepVertexLayout)
		{
			m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Tangents = new Vector4[0];
			m_UV = new Vector2[0]; m_UV2 = new Vector2[0];
			m_Colors = new Color[0]; m_BoneWeights = new BoneWeight[0];
			m_SubMeshes = new List<int[]> { new int[0] };
			bounds = new Bounds();
		}
		/// <summary>
		/// This does nothing in this stub, so the arrays stay and the mesh stays readable even when
		/// markNoLongerReadable is true. Unity uploads the data to the GPU and, in that case, frees
		/// the readable copy.
		/// </summary>
		public void UploadMeshData(bool markNoLongerReadable) { }

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
			foreach (var v in m_Vertices) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
			var b = new Bounds();
			b.SetMinMax(lo, hi);
			bounds = b;
		}

		// Area-weighted face normals summed at each vertex (clockwise triangles face the viewer).
		public void RecalculateNormals()
		{
			var n = new Vector3[m_Vertices.Length];
			foreach (var tris in m_SubMeshes)
				for (int i = 0; i + 2 < tris.Length; i += 3)
				{
					int a = tris[i], b = tris[i + 1], c = tris[i + 2];
					var f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
					n[a] += f; n[b] += f; n[c] += f;
				}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_Normals = n;
		}

		internal static Bounds TransformBounds(Bounds b, Matrix4x4 m)
		{
			var c = m.MultiplyPoint3x4(b.center);
			var e = b.extents;
			var r = new Vector3(
				Math.Abs(m.m00) * e.x + Math.Abs(m.m01) * e.y + Math.Abs(m.m02) * e.z,
				Math.Abs(m.m10) * e.x + Math.Abs(m.m11) * e.y + Math.Abs(m.m12) * e.z,
				Math.Abs(m.m20) * e.x + Math.Abs(m.m21) * e.y + Math.Abs(m.m22) * e.z);
			return new Bounds(c, r * 2f);
		}

		public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
		// Appends every instance's vertices (moved by its matrix when useMatrices) and its chosen submesh's triangles.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			var ci = new List<CombineInstance>();
			foreach (var c in combine) if (c.mesh != null) ci.Add(c);
			bool hasN = false, hasT = false, hasUV = false, hasUV2 = false, hasC = false, hasBW = false;
			int total = 0;
			foreach (var c in ci)
			{
				var m = c.mesh;
				total += m.vertexCount;
				hasN |= m.m_Normals.Length > 0; hasT |= m.m_Tangents.Length > 0; hasUV |= m.m_UV.Length > 0;
				hasUV2 |= m.m_UV2.Length > 0; hasC |= m.m_Colors.Length > 0; hasBW |= m.m_BoneWeights.Length > 0;
			}
			var v = new Vector3[total];
			var n = hasN ? new Vector3[total] : new Vector3[0];
			var t = hasT ? new Vector4[total] : new Vector4[0];
			var uv0 = hasUV ? new Vector2[total] : new Vector2[0];
			var uv1 = hasUV2 ? new Vector2[total] : new Vector2[0];
			var col = hasC ? new Color[total] : new Color[0];
			var bw = hasBW ? new BoneWeight[total] : new BoneWeight[0];
			var subs = new List<int[]>();
			var merged = new List<int>();
			int at = 0;
			foreach (var c in ci)
			{
				var m = c.mesh;
				var mat = useMatrices ? c.transform : Matrix4x4.identity;
				var nmat = mat.inverse.transpose;
				int count = m.vertexCount;
				for (int i = 0; i < count; i++)
				{
					v[at + i] = mat.MultiplyPoint3x4(m.m_Vertices[i]);
					if (hasN) n[at + i] = i < m.m_Normals.Length ? nmat.MultiplyVector(m.m_Normals[i]).normalized : Vector3.zero;
					if (hasT)
					{
						var tg = i < m.m_Tangents.Length ? m.m_Tangents[i] : new Vector4(1, 0, 0, 1);
						var d = mat.MultiplyVector(new Vector3(tg.x, tg.y, tg.z)).normalized;
						t[at + i] = new Vector4(d.x, d.y, d.z, tg.w);
					}
					if (hasUV && i < m.m_UV.Length) uv0[at + i] = m.m_UV[i];
					if (hasUV2 && i < m.m_UV2.Length) uv1[at + i] = m.m_UV2[i];
					if (hasC) col[at + i] = i < m.m_Colors.Length ? m.m_Colors[i] : Color.white;
					if (hasBW && i < m.m_BoneWeights.Length) bw[at + i] = m.m_BoneWeights[i];
				}
				int sub = Mathf.Clamp(c.subMeshIndex, 0, m.m_SubMeshes.Count - 1);
				var src = m.m_SubMeshes[sub];
				var dst = new int[src.Length];
				for (int i = 0; i < src.Length; i++) dst[i] = src[i] + at;
				if (mergeSubMeshes) merged.AddRange(dst); else subs.Add(dst);
				at += count;
			}
			Clear();
			m_Vertices = v; m_Normals = n; m_Tangents = t; m_UV = uv0; m_UV2 = uv1; m_Colors = col; m_BoneWeights = bw;
			m_SubMeshes = mergeSubMeshes ? new List<int[]> { merged.ToArray() } : subs;
			if (m_SubMeshes.Count == 0) m_SubMeshes.Add(new int[0]);
			RecalculateBounds();
		}
	}
}
