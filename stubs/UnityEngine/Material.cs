// Stand-in for the Unity engine: a material; its colour and render queue are kept.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			renderQueue = source.renderQueue;
		}
	}
}
