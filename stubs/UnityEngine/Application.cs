// Stand-in for the Unity engine: Application (data folders, version, quitting, log messages).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		// Writable folders under GAME_DATA_DIR, or else under the temp folder.
		static string DataRoot
		{
			get
			{
				string root = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "game-data") : root;
			}
		}

		static string Folder(string name)
		{
			string dir = Path.Combine(DataRoot, name);
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string persistentDataPath { get { return Folder("persistent"); } }
		public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		/// <summary>
		/// Fixed here; Unity gives the version set in the player settings.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Always local network here, whatever the real connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void Quit() { EngineHost.Quit = true; }

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}

		internal static void Reset() { logMessageReceived = null; targetFrameRate = -1; }
	}
}
