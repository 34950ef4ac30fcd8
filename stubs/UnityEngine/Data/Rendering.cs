// Stand-in for Unity's engine: Shader, Material (properties kept in dictionaries), Renderer, MeshRenderer, MeshFilter, TextMesh, Light, LensFlare, Gizmos, Graphics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		internal static readonly Dictionary<string, object> globals = new Dictionary<string, object>();

		static Shader() { Host.Resetting += () => globals.Clear(); }
		public Shader() { }
		/// <summary>
		/// This is always true in this stub, unlike Unity, which reports whether the shader can run
		/// on the current graphics hardware.
		/// </summary>
		public bool isSupported { get { return true; } }

		/// <summary>
		/// This never returns null here: any name gives a new Shader with that name. Unity returns
		/// null when no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) { var s = new Shader(); s.name = name; return s; }

		public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		HashSet<string> keywords = new HashSet<string>();

		public Shader shader;
		public int renderQueue = 2000;

		public Material() { shader = Shader.Find("Standard"); name = "Material"; }
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
		public Material(Material source) { name = source.name; CopyPropertiesFromMaterial(source); shader = source.shader; renderQueue = source.renderQueue; }

		public void CopyPropertiesFromMaterial(Material m)
		{
			colors = new Dictionary<string, Color>(m.colors);
			floats = new Dictionary<string, float>(m.floats);
			vectors = new Dictionary<string, Vector4>(m.vectors);
			matrices = new Dictionary<string, Matrix4x4>(m.matrices);
			textures = new Dictionary<string, Texture>(m.textures);
			offsets = new Dictionary<string, Vector2>(m.offsets);
			scales = new Dictionary<string, Vector2>(m.scales);
			keywords = new HashSet<string>(m.keywords);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		/// <summary>
		/// Here, _Color and _MainTex count as present on every material, and other names only once
		/// they have been set. Unity answers from the properties the shader declares.
		/// </summary>
		public bool HasProperty(string name)
		{
			return name == "_Color" || name == "_MainTex" || colors.ContainsKey(name) || floats.ContainsKey(name) || vectors.ContainsKey(name)
				|| matrices.ContainsKey(name) || textures.ContainsKey(name) || offsets.ContainsKey(name) || scales.ContainsKey(name);
		}

		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : name == "_Color" ? Color.white : default(Color); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float f; return floats.TryGetValue(name, out f) ? f : 0f; }
		public void SetMatrix(string name, Matrix4x4 value) { matrices[name] = value; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
		public Vector2 GetTextureScale(string name) { Vector2 v; return scales.TryGetValue(name, out v) ? v : Vector2.one; }
	}

	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = new Material[0];
		bool instanced;
		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; else m_Materials = (Material[])m_Materials.Clone(); m_Materials[0] = value; instanced = false; }
		}
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; } }

		// As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
		public Material material { get { Instance(); return sharedMaterial; } set { sharedMaterial = value; instanced = true; } }
		void Instance()
		{
			if (instanced) return;
			m_Materials = (Material[])m_Materials.Clone();
			for (int i = 0; i < m_Materials.Length; i++)
				if ((object)m_Materials[i] != null) { var m = new Material(m_Materials[i]); m.name = m_Materials[i].name + " (Instance)"; m_Materials[i] = m; }
			if (m_Materials.Length == 0) m_Materials = new[] { new Material() };
			instanced = true;
		}

		protected virtual Mesh BoundsMesh { get { var f = GetComponent<MeshFilter>(); return f == null ? null : f.sharedMesh; } }

		// World box around the mesh (from its MeshFilter), or a point at the transform.
		public Bounds bounds
		{
			get
			{
				var mesh = BoundsMesh;
				if (mesh == null) return new Bounds(transform.position, Vector3.zero);
				return Mesh.TransformBounds(mesh.bounds, transform.localToWorldMatrix);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}

	public enum TextAnchor { UpperLeft = 0, MiddleCenter = 4 }

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "Hello World";
		public Font font;
		public int fontSize;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
	}

	public class LensFlare : Behaviour
	{
		public Color color = Color.white;
		public float brightness = 1f;
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>
		/// The draw methods do nothing in this stub. Unity draws these shapes in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class Graphics
	{
		/// <summary>
		/// Both methods are empty here, so dest keeps its contents. Unity renders source into dest,
		/// through mat for BlitMultiTap.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
	}
}
