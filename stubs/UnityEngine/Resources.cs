// Stand-in for the Unity engine: Resources (prefabs in the plain text format of PrefabText and text
// files under EngineHost.ResourcesRoot; any other kind of asset is a blank placeholder).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			if (typeof(Component).IsAssignableFrom(type))
				return (Load(path, typeof(GameObject)) as GameObject)?.GetComponent(type);
			bool text = type == typeof(TextAsset);
			bool any = type == typeof(Object);
			if (!text && !any && type != typeof(GameObject))
				return Placeholder(type, Path.GetFileName(path));
			string file = text ? FindFile(path, false) : FindFile(path, true) ?? (any ? FindFile(path, false) : null);
			if (file == null) return null;
			Object asset;
			if (s_loaded.TryGetValue(file, out asset) && type.IsInstanceOfType(asset)) return asset;
			if (file.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
			{
				List<GameObject> roots = PrefabText.LoadFile(file);
				asset = roots.Count > 0 ? roots[0] : null;
			}
			else asset = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
			if (asset != null && !type.IsInstanceOfType(asset)) return null;
			s_loaded[file] = asset;
			return asset;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			return new ResourceRequest { m_asset = Load(path), m_done = true };
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }

		// A blank object of the asked type (an engine asset the stand-in does not have), named after the asset.
		internal static Object Placeholder(Type type, string name)
		{
			Object o = type == typeof(GameObject) || type == typeof(Object) ? new GameObject(name, false) : (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		// The file of that path under ResourcesRoot, each part matched without regard to case: the
		// .prefab file, or else the .txt, the .bytes or any other file.
		internal static string FindFile(string path, bool prefab)
		{
			string dir = EngineHost.ResourcesRoot;
			string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
			for (int i = 0; i < parts.Length - 1 && dir != null; i++)
				dir = Match(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i], null);
			if (dir == null || !Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir);
			string last = parts[parts.Length - 1];
			if (prefab) return Match(files, last, ".prefab");
			return Match(files, last, ".txt") ?? Match(files, last, ".bytes") ?? Match(files, last, "");
		}

		// ext null: the whole name; "": any extension but .prefab.
		static string Match(string[] paths, string name, string ext)
		{
			Array.Sort(paths, StringComparer.Ordinal);
			foreach (string p in paths)
			{
				string e = Path.GetExtension(p);
				bool extOk = ext == null || (ext == "" ? !e.Equals(".prefab", StringComparison.OrdinalIgnoreCase) : e.Equals(ext, StringComparison.OrdinalIgnoreCase));
				string n = ext == null ? Path.GetFileName(p) : Path.GetFileNameWithoutExtension(p);
				if (extOk && string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) return p;
			}
			return null;
		}

		internal static void Reset() { s_loaded.Clear(); }
	}
}
