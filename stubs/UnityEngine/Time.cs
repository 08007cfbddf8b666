// Stand-in for the Unity engine: Time (advanced once a frame by the real time elapsed).
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		static double s_lastFrame = -1;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

		// One step of the frame loop; a step is at most a third of a second, as in the engine.
		internal static void Advance()
		{
			double now = s_clock.Elapsed.TotalSeconds;
			float dt = s_lastFrame < 0 ? 0.02f : (float)System.Math.Min(now - s_lastFrame, 1.0 / 3.0);
			s_lastFrame = now;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			unscaledTime += dt;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			s_lastFrame = -1;
			deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
