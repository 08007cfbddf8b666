// Stand-in for the Unity engine: Debug (logs to the console: Log only when EngineHost.Verbose or
// GAME_LOG=1; warnings and errors always, to stderr).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static bool Verbose { get { return EngineHost.Verbose || Environment.GetEnvironmentVariable("GAME_LOG") == "1"; } }

		public static void Log(object message)
		{
			if (Verbose) Console.WriteLine(message);
			Application.RaiseLog(message?.ToString(), "", LogType.Log);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
			Application.RaiseLog(message?.ToString(), Environment.StackTrace, LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
			Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
		}
	}
}
