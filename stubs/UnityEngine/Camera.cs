// Stand-in for the Unity engine: the camera component. Nothing is drawn; the projections between
// world, screen and viewport points are computed from its transform, field of view or
// orthographic size, viewport rect and the screen size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public Camera() { all.Add(this); }

		// The first live, active and enabled camera tagged MainCamera, as the engine answers.
		public static Camera main
		{
			get
			{
				all.RemoveAll(c => c == null);
				foreach (Camera c in all)
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		float pixelWidth => rect.width * Screen.width;
		float pixelHeight => rect.height * Screen.height;
		float aspect => pixelHeight > 0f ? pixelWidth / pixelHeight : 1f;

		public void Render() { }

		// Half extents of the view at distance z from the camera.
		Vector2 HalfExtents(float z)
		{
			float h = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfExtents(local.z);
			if (half.x == 0f || half.y == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / half.x * 0.5f, 0.5f + local.y / half.y * 0.5f, local.z);
		}

		Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfExtents(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(rect.x * Screen.width + v.x * pixelWidth, rect.y * Screen.height + v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float vx = pixelWidth > 0f ? (position.x - rect.x * Screen.width) / pixelWidth : 0.5f;
			float vy = pixelHeight > 0f ? (position.y - rect.y * Screen.height) / pixelHeight : 0.5f;
			return ViewportToWorldPoint(new Vector3(vx, vy, position.z));
		}
	}
}
