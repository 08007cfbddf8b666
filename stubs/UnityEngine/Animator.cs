// Stand-in for the Unity engine: the state-machine animation component. It remembers the state
// last played; nothing is animated. With no clips loaded, each state counts as one second long,
// so normalizedTime passes 1 a second after Play.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		string stateName = "";
		float stateStart;

		public void Play(string stateName)
		{
			this.stateName = stateName ?? "";
			stateStart = Time.time;
		}

		public void Stop() { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
			new AnimatorStateInfo(stateName, Time.time - stateStart);
	}
}
