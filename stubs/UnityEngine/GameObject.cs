// Stand-in for the Unity engine: GameObject (name, active state, tag, layer, components, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_live;
		internal bool m_keepOnLoad;
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool live)
		{
			this.name = name;
			m_live = live;
			m_transform = new Transform();
			AttachComponent(m_transform);
			if (live) Lifecycle.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted here; Unity throws when the tag is not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any number is kept here; Unity rejects layers outside 0 to 31 with an error.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag(string t) { return tag == t; }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_live || m_destroyed) return false;
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.gameObject.m_activeSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (value == m_activeSelf) return;
			List<GameObject> before = Lifecycle.ActiveSubtree(this);
			m_activeSelf = value;
			Lifecycle.ActiveChanged(before, Lifecycle.ActiveSubtree(this));
		}

		internal void AttachComponent(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
			if (m_live && c is MonoBehaviour mb) Lifecycle.Register(mb);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = PrefabText.NewComponent(type);
			AttachComponent(c);
			if (c is MonoBehaviour mb && activeInHierarchy) Lifecycle.Activate(mb);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() { var l = new List<T>(); Collect(this, l); return l.ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			CollectInChildren(m_transform, includeInactive, l);
			return l.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			T[] all = GetComponentsInParent<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var l = new List<T>();
			for (Transform t = m_transform; t != null; t = t.m_parent)
				if (includeInactive || t.gameObject.activeInHierarchy || !m_live) Collect(t.gameObject, l);
			return l.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> l)
		{
			foreach (Component c in go.m_components)
				if (c is T t && !c.m_destroyed) l.Add(t);
		}

		static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> l)
		{
			GameObject go = t.gameObject;
			if (!includeInactive && !(go.m_live ? go.activeInHierarchy : go.m_activeSelf)) return;
			Collect(go, l);
			foreach (Transform c in t.m_children) CollectInChildren(c, includeInactive, l);
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }

		// Finds an active object by name, or by path ("A/B/C") from an object named A.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Lifecycle.LiveObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// An undefined tag gives an empty array here; Unity throws instead.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (GameObject go in Lifecycle.LiveObjects())
				if (go.tag == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}
	}
}
