// Stand-in for the Unity engine: AssetBundle and AssetBundleManifest. A bundle is blank: each asset
// asked for is a blank placeholder named after it (the art, models, effects and sounds are missing),
// or the plain stand-in prefab Resources/AssetBundles/<bundle>/<asset> (only the child objects the code finds).
using System;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal AssetBundle(string name) { this.name = name; }

		public static AssetBundle LoadFromFile(string path)
		{
			return File.Exists(path) ? new AssetBundle(Path.GetFileNameWithoutExtension(path)) : null;
		}

		public Object LoadAsset(string name)
		{
			if (name == "AssetBundleManifest") return new AssetBundleManifest();
			// A stand-in of the asset with the child objects the code finds, if there is one (Resources/AssetBundles/<bundle>/<name>).
			return Resources.Load<GameObject>("AssetBundles/" + this.name + "/" + name) ?? Resources.Placeholder(typeof(GameObject), name);
		}

		public T LoadAsset<T>(string name) where T : Object { return (T)Resources.Placeholder(typeof(T), name); }

		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class AssetBundleManifest : Object
	{
		internal AssetBundleManifest() { name = "AssetBundleManifest"; }

		public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
	}
}
