// Stand-in for the Unity engine: layer names and masks, from a fixed table of the engine's
// built-in layers and the game's own ("car").
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "car", 8 },
		};

		public int value;

		public static int NameToLayer(string layerName) =>
			layerName != null && layers.TryGetValue(layerName, out int l) ? l : -1;


		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}
}
