// Stand-in for the Unity engine: SceneManager. A scene is the plain text prefab
// Scenes/<name>.prefab under ResourcesRoot (several root objects allowed); loading it at the start of
// the next frame destroys what is not kept by DontDestroyOnLoad and makes the scene's objects.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static string s_pending;

		public static void LoadScene(string sceneName) { s_pending = sceneName; }

		internal static void LoadPending()
		{
			if (s_pending == null) return;
			string name = s_pending;
			s_pending = null;
			Lifecycle.DestroySceneObjects();
			string file = Resources.FindFile("Scenes/" + name, true);
			if (file == null) { Debug.LogError("Scene '" + name + "' couldn't be loaded: no Scenes/" + name + ".prefab under " + EngineHost.ResourcesRoot); return; }
			Lifecycle.InstantiateScene(PrefabText.LoadFile(file));
		}

		internal static void Reset() { s_pending = null; }
	}
}
