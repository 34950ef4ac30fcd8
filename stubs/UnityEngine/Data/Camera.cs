// Stand-in for Unity's engine: Camera (projection maths over Screen size; rendering is a no-op).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		float m_Aspect = -1f;
		Matrix4x4? m_Projection, m_WorldToCamera;

		// Enabled cameras of active objects, in scene order.
		public static Camera[] allCameras
		{
			get
			{
				var r = new List<Camera>();
				foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled) r.Add(c);
				return r.ToArray();
			}
		}
		// The first enabled camera tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				var all = allCameras;
				foreach (var c in all) if (c.gameObject.tag == "MainCamera") return c;
				// Unity returns null when no enabled camera is tagged "MainCamera"; this stub
				// falls back to the first enabled camera.
				return all.Length > 0 ? all[0] : null;
			}
		}

		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
			set { m_Aspect = value; }
		}

		float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public Rect pixelRect
		{
			get { return new Rect(rect.x * TargetWidth, rect.y * TargetHeight, rect.width * TargetWidth, rect.height * TargetHeight); }
			set { rect = new Rect(value.x / TargetWidth, value.y / TargetHeight, value.width / TargetWidth, value.height / TargetHeight); }
		}
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_Projection.HasValue) return m_Projection.Value;
				if (orthographic) return Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
			set { m_Projection = value; }
		}

		// Camera space looks down -z (OpenGL convention), as in Unity.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				if (m_WorldToCamera.HasValue) return m_WorldToCamera.Value;
				return Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
			}
			set { m_WorldToCamera = value; }
		}
	}
}
