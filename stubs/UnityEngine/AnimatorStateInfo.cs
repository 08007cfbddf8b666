// Stand-in for the Unity engine: what an Animator reports of its current state.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly string name;
		readonly float time;

		public AnimatorStateInfo(string name, float normalizedTime) { this.name = name ?? ""; time = normalizedTime; }

		public float normalizedTime => time;

		// The short name or the full path ("Base Layer.Name") both match.
		public bool IsName(string name) =>
			name != null && (name == this.name || name.EndsWith("." + this.name) && this.name.Length > 0);
	}
}
