// Stand-in for the Unity engine: a particle effect. It keeps its playing state and main settings; nothing is emitted.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		readonly MainModule mainModule = new MainModule();

		public MainModule main => mainModule;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public class MainModule
		{
			public float duration = 5f;
		}
	}
}
