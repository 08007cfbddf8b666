// Stand-in for the Unity engine: the base of renderers. Its settings are kept; nothing is drawn.
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material instance;

		public bool enabled = true;
		public Material sharedMaterial;
		public bool receiveShadows = true;
		public int lightmapIndex = -1;
		public Vector4 lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);
		public bool useLightProbes = true;
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		public ReflectionProbeUsage reflectionProbeUsage = ReflectionProbeUsage.BlendProbes;

		// As in the engine, reading material gives this renderer its own copy of the shared one.
		public Material material
		{
			get
			{
				if (instance == null)
				{
					instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					sharedMaterial = instance;
				}
				return instance;
			}
			set { instance = value; sharedMaterial = value; }
		}
	}
}
