// Stand-in for the Unity engine: the base of every engine object (name, Unity-style == null for
// destroyed objects, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType).
using System;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal int m_id = ++s_nextId;
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		internal Object CloneShallow()
		{
			var copy = (Object)MemberwiseClone();
			copy.m_id = ++s_nextId;
			return copy;
		}


		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && m_destroyed); }
		public override int GetHashCode() { return m_id; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (ReferenceEquals(b, null)) return !Alive(a);
			if (ReferenceEquals(a, null)) return !Alive(b);
			return false;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		public static Object Instantiate(Object original) { return Lifecycle.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Lifecycle.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Lifecycle.Instantiate(original, null, null); }

		public static void Destroy(Object obj) { Lifecycle.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Lifecycle.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Lifecycle.DestroyNow(obj); }
		/// <summary>
		/// allowDestroyingAssets is ignored and the object is always destroyed. Unity refuses to
		/// destroy an asset unless this flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Lifecycle.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Lifecycle.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
	}
}
