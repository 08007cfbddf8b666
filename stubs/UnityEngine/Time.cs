// Stand-in for the Unity engine: Time. Game time advances by a fixed step each frame, 1/40 s (the
// game's frame rate, Application.targetFrameRate 40, and the player's pace of 25 ms a frame), as the
// engine's does with Time.captureFramerate: a number of frames is the same game time on a slow or a
// fast machine. realtimeSinceStartup is the real time.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

		// One step of the frame loop.
		internal static void Advance()
		{
			unscaledDeltaTime = 1f / 40;
			deltaTime = unscaledDeltaTime * timeScale;
			unscaledTime += unscaledDeltaTime;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
