// Stand-in for the Unity engine: the reader of the plain text prefab format:
// an indented tree, "name: Component Component key=value", then serialized fields bound by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class PrefabText
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		static bool s_loadedAll;

		class Assignment { public GameObject go; public int upTo; public string key; public string value; public string where; }

		internal static List<GameObject> LoadFile(string file) { return Parse(File.ReadAllText(file), Path.GetFileName(file)); }

		// The root objects of the text, as templates (not live).
		internal static List<GameObject> Parse(string text, string source)
		{
			var roots = new List<GameObject>();
			var stack = new List<GameObject>();
			var assignments = new List<Assignment>();
			string[] lines = text.Replace("\r", "").Split('\n');
			for (int n = 0; n < lines.Length; n++)
			{
				string line = lines[n].Replace("\t", "  ");
				string body = line.TrimStart(' ');
				if (body.Length == 0 || body.StartsWith("#")) continue;
				string where = source + ":" + (n + 1);
				int level = (line.Length - body.Length) / 2;
				int colon = body.IndexOf(':');
				if (colon <= 0 || level > stack.Count) { Warn(where, "cannot read the line"); continue; }
				var go = new GameObject(body.Substring(0, colon).Trim(), false);
				if (level == 0) roots.Add(go);
				else
				{
					go.transform.m_parent = stack[level - 1].transform;
					stack[level - 1].transform.m_children.Add(go.transform);
				}
				stack.RemoveRange(level, stack.Count - level);
				stack.Add(go);
				foreach (string token in Tokens(body.Substring(colon + 1)))
				{
					int eq = token.IndexOf('=');
					if (eq > 0 && !token.StartsWith("\"")) { assignments.Add(new Assignment { go = go, upTo = go.m_components.Count, key = token.Substring(0, eq), value = Unquote(token.Substring(eq + 1)), where = where }); continue; }
					Type type = FindComponentType(token);
					if (type == null) Warn(where, "no component type " + token);
					else if (type != typeof(Transform)) go.AttachComponent(NewComponent(type));
				}
			}
			foreach (Assignment a in assignments)
				try { Assign(a); } catch (Exception e) { Warn(a.where, a.key + "=" + a.value + ": " + e.Message); }
			foreach (GameObject root in roots) BindTree(root.transform);
			return roots;
		}

		static void Warn(string where, string what) { Console.Error.WriteLine("Warning: prefab " + where + ": " + what); }

		static List<string> Tokens(string s)
		{
			var l = new List<string>();
			int i = 0;
			while (i < s.Length)
			{
				if (s[i] == ' ') { i++; continue; }
				int start = i;
				bool quoted = false;
				while (i < s.Length && (quoted || s[i] != ' '))
				{
					if (s[i] == '\\' && quoted) i++;
					else if (s[i] == '"') quoted = !quoted;
					i++;
				}
				l.Add(s.Substring(start, Math.Min(i, s.Length) - start));
			}
			return l;
		}

		// A "quoted string" (with \" \\ \n escapes) or a bare token; quoted values keep a leading quote mark as a flag.
		static string Unquote(string v)
		{
			if (!v.StartsWith("\"")) return v;
			var sb = new System.Text.StringBuilder("\"");
			for (int i = 1; i < v.Length; i++)
			{
				if (v[i] == '"') break;
				if (v[i] == '\\' && i + 1 < v.Length) { i++; sb.Append(v[i] == 'n' ? '\n' : v[i]); }
				else sb.Append(v[i]);
			}
			return sb.ToString();
		}

		internal static Type FindComponentType(string name)
		{
			Type found;
			if (s_types.TryGetValue(name, out found)) return found;
			found = Search(name);
			if (found == null && !s_loadedAll)
			{
				s_loadedAll = true;
				foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
					try { Assembly.LoadFrom(dll); } catch (Exception) { }
				found = Search(name);
			}
			if (found != null) s_types[name] = found;
			return found;
		}

		static Type Search(string name)
		{
			Type best = null;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition
						&& (best == null || t.Namespace == null)) best = t;
			}
			return best;
		}

		// key=value: on the latest component before it (Transform first) that has such a field or property, else on the object.
		// A key list[i].field sets that field of the list's i-th serialized object (added where the list is shorter).
		static void Assign(Assignment a)
		{
			List<Component> comps = a.go.m_components;
			int open = a.key.IndexOf('['), close = a.key.IndexOf("].", StringComparison.Ordinal);
			string name = close > open && open > 0 ? a.key.Substring(0, open) : a.key;
			for (int i = a.upTo - 1; i >= 0; i--)
			{
				Type t = comps[i].GetType();
				FieldInfo f = FindField(t, name);
				if (f != null && name != a.key)
				{
					var list = (IList)f.GetValue(comps[i]);
					Type elem = f.FieldType.GetGenericArguments()[0];
					int index = int.Parse(a.key.Substring(open + 1, close - open - 1));
					while (list.Count <= index) list.Add(Activator.CreateInstance(elem));
					FieldInfo ef = FindField(elem, a.key.Substring(close + 2));
					ef.SetValue(list[index], Value(a, ef.FieldType));
					return;
				}
				if (f != null) { f.SetValue(comps[i], Value(a, f.FieldType)); return; }
				PropertyInfo p = t.GetProperty(a.key, Members);
				if (p != null && p.CanWrite) { p.SetValue(comps[i], Value(a, p.PropertyType)); return; }
			}
			switch (a.key)
			{
				case "active": a.go.m_activeSelf = (bool)Value(a, typeof(bool)); break;
				case "tag": a.go.tag = (string)Value(a, typeof(string)); break;
				case "layer": a.go.layer = (int)Value(a, typeof(int)); break;
				default: Warn(a.where, "no member " + a.key); break;
			}
		}

		static FieldInfo FindField(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			return null;
		}

		static object Value(Assignment a, Type type)
		{
			string v = a.value;
			if (v.StartsWith("\"")) v = v.Substring(1);
			else if (v.StartsWith("@")) return typeof(Delegate).IsAssignableFrom(type) ? Hook(a.go, v.Substring(1), type) : Reference(a.go, v.Substring(1), type);
			if (type == typeof(string)) return v;
			if (type.IsEnum) return Enum.Parse(type, v, true);
			if (type == typeof(bool)) return v == "1" ? true : v == "0" ? false : bool.Parse(v);
			if (type == typeof(Vector2)) { float[] f = Floats(v); return new Vector2(f[0], f[1]); }
			if (type == typeof(Vector3)) { float[] f = Floats(v); return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f); }
			if (type == typeof(Vector4)) { float[] f = Floats(v); return new Vector4(f[0], f[1], f[2], f[3]); }
			if (type == typeof(Color)) { float[] f = Floats(v); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f); }
			if (typeof(Object).IsAssignableFrom(type)) return Resources.Placeholder(type, v);   // an asset by name: art is missing
			return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
		}

		static float[] Floats(string v)
		{
			string[] p = v.Split(',');
			var f = new float[p.Length];
			for (int i = 0; i < p.Length; i++) f[i] = float.Parse(p[i], CultureInfo.InvariantCulture);
			return f;
		}

		// @Name: the object of that name below the line's object (else anywhere in its prefab), or its component of the member's type.
		static object Reference(GameObject go, string name, Type type)
		{
			GameObject target = Below(go.transform, name, type) ?? Below(go.transform.root, name, type);
			if (target == null) throw new Exception("no object " + name);
			return type == typeof(GameObject) ? (object)target : target.GetComponent(type);
		}

		// @Name.Method on an event field: that method of a component of the object, as an event hooked in the
		// inspector (a copy of the prefab keeps it, pointed at the copy's component: Lifecycle.CopyFields).
		internal static readonly HashSet<Delegate> s_hooks = new HashSet<Delegate>();

		static Delegate Hook(GameObject go, string value, Type type)
		{
			int dot = value.LastIndexOf('.');
			var target = (GameObject)Reference(go, value.Substring(0, dot), typeof(GameObject));
			foreach (Component c in target.m_components)
			{
				MethodInfo m = c.GetType().GetMethod(value.Substring(dot + 1), Members);
				if (m != null) { Delegate d = Delegate.CreateDelegate(type, c, m); s_hooks.Add(d); return d; }
			}
			throw new Exception("no method " + value);
		}

		// The nearest (shallowest, then first) descendant of that name, as a reference set in the editor points at the intended object.
		static GameObject Below(Transform t, string name, Type type)
		{
			var level = new List<Transform>(t.m_children);
			for (int i = 0; i < level.Count; i++)
			{
				Transform c = level[i];
				if (c.name == name && (type == typeof(GameObject) || c.gameObject.GetComponent(type) != null)) return c.gameObject;
				level.AddRange(c.m_children);
			}
			return null;
		}

		// A new component as the engine's deserializer leaves it: serialized fields that are null become
		// an empty string, array or list, or a new object of a [Serializable] class.
		internal static Component NewComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsSerializable && !(ft.Namespace ?? "").StartsWith("System") && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
						f.SetValue(c, Activator.CreateInstance(ft));
				}
			return c;
		}

		// Every null serialized field of a component whose type is GameObject, Transform or a component
		// (or an array or List of them) is bound to the descendants of the same name (foo[0], foo[1]... for a list).
		static void BindTree(Transform t)
		{
			foreach (Component c in t.gameObject.m_components)
			{
				if (c is Transform) continue;
				for (Type type = c.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
					foreach (FieldInfo f in type.GetFields(Members | BindingFlags.DeclaredOnly))
						if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) Bind(c, f);
			}
			foreach (Transform child in t.m_children) BindTree(child);
		}

		static bool Bindable(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		static void Bind(Component c, FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null && !(f.GetValue(c) is ICollection col && col.Count == 0)) return;
			Type ft = f.FieldType;
			if (Bindable(ft))
			{
				GameObject g = Below(c.transform, f.Name, ft);
				if (g != null) f.SetValue(c, ft == typeof(GameObject) ? (object)g : g.GetComponent(ft));
				return;
			}
			Type elem = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
			if (elem == null || !Bindable(elem)) return;
			var items = new List<object>();
			for (GameObject g; (g = Below(c.transform, f.Name + "[" + items.Count + "]", elem)) != null; )
				items.Add(elem == typeof(GameObject) ? (object)g : g.GetComponent(elem));
			if (items.Count == 0) return;
			if (ft.IsArray)
			{
				Array arr = Array.CreateInstance(elem, items.Count);
				for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
				f.SetValue(c, arr);
			}
			else
			{
				var list = (IList)Activator.CreateInstance(ft);
				foreach (object o in items) list.Add(o);
				f.SetValue(c, list);
			}
		}
	}
}
