// Stand-in for the Unity engine: physics queries and contacts. There is no collision world, so rays hit
// nothing; each frame, the enabled box and sphere colliders of active objects whose boxes (axis-aligned,
// rotation ignored) begin to overlap, one of them on a Rigidbody, get OnTriggerEnter (either is a trigger)
// or OnCollisionEnter, as the engine sends them, and OnTriggerExit when a trigger's pair parts. Nothing is
// pushed apart.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) => new RaycastHit[0];

		internal static void Step()
		{
			var all = new List<Collider>();
			var bodies = new List<Rigidbody>();
			foreach (GameObject go in Lifecycle.LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is Collider col && col.enabled && (c is BoxCollider || c is SphereCollider)) { all.Add(col); bodies.Add(go.GetComponentInParent<Rigidbody>()); }
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if ((object)ra == rb || a == null || b == null || !Overlap(a, b)) continue;   // no body, or parts of one body
					now.Add((a, b));
					if (s_touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger) { Enter(a, ra, "OnTriggerEnter", b); Enter(b, rb, "OnTriggerEnter", a); continue; }
					Vector3 point = (Box(a, out _) + Box(b, out _)) * 0.5f;
					Enter(a, ra, "OnCollisionEnter", new Collision { collider = b, rigidbody = rb, contacts = new[] { new ContactPoint { point = point } } });
					Enter(b, rb, "OnCollisionEnter", new Collision { collider = a, rigidbody = ra, contacts = new[] { new ContactPoint { point = point } } });
				}
			foreach (var pair in s_touching)   // apart again: a trigger's OnTriggerExit
				if (!now.Contains(pair) && pair.Item1 != null && pair.Item2 != null && (pair.Item1.isTrigger || pair.Item2.isTrigger))
				{
					Enter(pair.Item1, pair.Item1.GetComponentInParent<Rigidbody>(), "OnTriggerExit", pair.Item2);
					Enter(pair.Item2, pair.Item2.GetComponentInParent<Rigidbody>(), "OnTriggerExit", pair.Item1);
				}
			s_touching = now;
		}

		// To the collider's object and, when it is another, its body's (Enter, Exit).
		static void Enter(Collider c, Rigidbody body, string message, object arg)
		{
			if (c == null) return;
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (body != null && body.gameObject != c.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ea, eb;
			Vector3 ca = Box(a, out ea), cb = Box(b, out eb);
			return Math.Abs(ca.x - cb.x) < ea.x + eb.x && Math.Abs(ca.y - cb.y) < ea.y + eb.y && Math.Abs(ca.z - cb.z) < ea.z + eb.z;
		}

		// The collider's centre in the world and its half extents.
		static Vector3 Box(Collider c, out Vector3 half)
		{
			Vector3 s = c.transform.lossyScale;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			if (c is BoxCollider box)
			{
				half = Vector3.Scale(box.size, s) * 0.5f;
				return c.transform.TransformPoint(box.center);
			}
			SphereCollider sphere = (SphereCollider)c;
			float r = sphere.radius * Math.Max(s.x, Math.Max(s.y, s.z));
			half = new Vector3(r, r, r);
			return c.transform.TransformPoint(sphere.center);
		}

		internal static void Reset() { s_touching.Clear(); }
	}
}
