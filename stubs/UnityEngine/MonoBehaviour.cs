// Stand-in for the Unity engine: MonoBehaviour (script component: life-cycle messages called by
// reflection, coroutines, Invoke).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		internal bool m_onEnabled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, value != null ? new[] { value } : null);
			Coroutine c = Scheduler.Start(this, routine);
			if (c != null) c.m_methodName = methodName;
			return c;
		}

		public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, c => c.m_root == routine); }
		public void StopCoroutine(Coroutine routine) { Scheduler.Stop(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Scheduler.Stop(this, c => c.m_methodName == methodName); }

		public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time); }
		public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Scheduler.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Scheduler.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
