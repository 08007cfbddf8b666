// Stand-in for the Unity engine: UnityEvent and UnityAction (a list of listeners called by Invoke).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> m_listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in m_listeners.ToArray()) a(); }
	}
}
