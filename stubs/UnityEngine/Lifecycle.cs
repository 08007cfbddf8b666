// Stand-in for the Unity engine: the live objects, activation (Awake/OnEnable/OnDisable), the
// per-frame messages (Start/Update/LateUpdate), Instantiate and Destroy (OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		static readonly List<GameObject> s_live = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();

		internal static void Register(GameObject go) { s_live.Add(go); }
		internal static void Register(MonoBehaviour mb) { s_behaviours.Add(mb); }

		// Every live object, depth first from the roots in creation order.
		internal static List<GameObject> LiveObjects()
		{
			var l = new List<GameObject>();
			foreach (GameObject go in s_live.ToArray())
				if (go.transform.m_parent == null) AddTree(go.transform, l);
			return l;
		}

		static void AddTree(Transform t, List<GameObject> l)
		{
			l.Add(t.gameObject);
			foreach (Transform c in t.m_children) AddTree(c, l);
		}

		internal static List<GameObject> Roots()
		{
			var l = new List<GameObject>();
			foreach (GameObject go in s_live) if (go.transform.m_parent == null) l.Add(go);
			return l;
		}

		internal static List<GameObject> ActiveSubtree(GameObject go)
		{
			var l = new List<GameObject>();
			if (go.activeInHierarchy) AddActive(go.transform, l);
			return l;
		}

		static void AddActive(Transform t, List<GameObject> l)
		{
			if (!t.gameObject.m_activeSelf) return;
			l.Add(t.gameObject);
			foreach (Transform c in t.m_children) AddActive(c, l);
		}

		internal static void ActiveChanged(List<GameObject> before, List<GameObject> after)
		{
			foreach (GameObject go in before)
				if (!after.Contains(go))
					foreach (Component c in go.m_components.ToArray())
						if (c is MonoBehaviour mb) Deactivate(mb);
			foreach (GameObject go in after)
				if (!before.Contains(go))
					foreach (Component c in go.m_components.ToArray())
						if (c is MonoBehaviour mb && go.activeInHierarchy) Activate(mb);
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.m_destroyed) return;
			if (!mb.m_awoken) { mb.m_awoken = true; Messages.Call(mb, "Awake"); }
			if (mb.m_destroyed || !mb.gameObject.activeInHierarchy) return;
			if (mb.m_enabled && !mb.m_onEnabled) { mb.m_onEnabled = true; Messages.Call(mb, "OnEnable"); }
		}

		static void Deactivate(MonoBehaviour mb)
		{
			Scheduler.StopAll(mb);
			if (mb.m_onEnabled) { mb.m_onEnabled = false; Messages.Call(mb, "OnDisable"); }
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.m_awoken || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
			if (mb.m_enabled && !mb.m_onEnabled) { mb.m_onEnabled = true; Messages.Call(mb, "OnEnable"); }
			else if (!mb.m_enabled && mb.m_onEnabled) { mb.m_onEnabled = false; Messages.Call(mb, "OnDisable"); }
		}

		static bool Runs(MonoBehaviour mb) { return !mb.m_destroyed && mb.m_enabled && mb.m_awoken && mb.gameObject.activeInHierarchy; }

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb.m_started) return;
			mb.m_started = true;
			Messages.Call(mb, "Start");
		}

		internal static void CallStart()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (Runs(mb)) EnsureStarted(mb);
		}

		internal static void CallEach(string message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (!Runs(mb)) continue;
				EnsureStarted(mb);
				if (Runs(mb)) Messages.Call(mb, message);
			}
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			ActiveChanged(new List<GameObject>(), ActiveSubtree(clone));
			return map[original];
		}

		// A scene's objects: all made first, then awoken.
		internal static void InstantiateScene(List<GameObject> templates)
		{
			var clones = new List<GameObject>();
			foreach (GameObject t in templates) clones.Add(Clone(t, new Dictionary<Object, Object>()));
			foreach (GameObject c in clones) ActiveChanged(new List<GameObject>(), ActiveSubtree(c));
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = CloneTree(source, map);
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			return clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true);
			go.m_activeSelf = src.m_activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AttachComponent(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_children)
			{
				Transform t = CloneTree(child.gameObject, map).transform;
				t.m_parent = go.transform;
				go.transform.m_children.Add(t);
			}
			return go;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		// Copies the component's own fields (not [NonSerialized] ones, nor delegates but the prefab's
		// hooks), re-pointing references into the source tree at the copy; arrays and lists are copied.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
			for (Type t = from.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every instance field, including private ones without [SerializeField] and
					// readonly ones, is copied here; Unity's copy carries only serialized fields
					// and leaves the rest at their initial values.
					if (f.IsNotSerialized) continue;
					if (f.GetValue(from) is Delegate d && PrefabText.s_hooks.Contains(d) && map.TryGetValue((Object)d.Target, out Object copy))
					{
						Delegate hook = Delegate.CreateDelegate(f.FieldType, copy, d.Method);
						PrefabText.s_hooks.Add(hook);
						f.SetValue(to, hook);
					}
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// A null field of a [Serializable] class stays null here; Unity's copy fills it with a
			// new instance.
			Type vt = value?.GetType();
			if (vt != null && vt.IsClass && vt.IsSerializable && !(vt.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(vt) && vt.GetConstructor(Type.EmptyTypes) != null)
			{
				// An object of a [Serializable] class is copied as the engine copies it, its fields re-pointed.
				object copy = Activator.CreateInstance(vt);
				for (Type t = vt; t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			// Any other reference, such as a Dictionary, ends up shared by the original and the
			// clone here; Unity's copy never shares it.
			return value;
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void ProcessDestroys()
		{
			foreach (var pair in s_pendingDestroy.ToArray())
				if (pair.Value <= Time.time) { s_pendingDestroy.Remove(pair); DestroyNow(pair.Key); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				ActiveChanged(ActiveSubtree(go), new List<GameObject>());
				var all = new List<GameObject>();
				AddTree(go.transform, all);
				foreach (GameObject g in all)
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Messages.Call(mb, "OnDestroy");
				go.transform.m_parent?.m_children.Remove(go.transform);
				go.transform.m_parent = null;
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_components) Forget(c);
					g.m_destroyed = true;
					s_live.Remove(g);
				}
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				if (c is MonoBehaviour mb)
				{
					if (mb.gameObject.activeInHierarchy) Deactivate(mb);
					if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
				}
				c.gameObject?.m_components.Remove(c);
				Forget(c);
			}
			else obj.m_destroyed = true;
		}

		static void Forget(Component c)
		{
			c.m_destroyed = true;
			if (c is MonoBehaviour mb)
			{
				Scheduler.StopAll(mb);
				Scheduler.CancelInvoke(mb, null);
				s_behaviours.Remove(mb);
			}
		}

		// ---- Scenes and reset ----

		internal static void DestroySceneObjects()
		{
			foreach (GameObject root in Roots())
				if (!root.m_keepOnLoad) DestroyNow(root);
		}

		internal static void Reset()
		{
			foreach (GameObject root in Roots())
				try { DestroyNow(root); } catch (Exception e) { Debug.LogException(e); }
			s_live.Clear();
			s_behaviours.Clear();
			s_pendingDestroy.Clear();
		}
	}
}
