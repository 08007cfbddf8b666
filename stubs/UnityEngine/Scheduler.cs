// Stand-in for the Unity engine: running coroutines and Invoke each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scheduler
	{
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_invokes = new List<Invocation>();

		class Invocation { public MonoBehaviour owner; public string name; public float at; }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_owner = owner, m_root = routine };
			c.m_stack.Push(routine);
			s_coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_coroutines)
				if (c.m_owner == owner && match(c)) c.m_done = true;
		}

		internal static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }

		// Runs the coroutines whose wait is over: after Update, or (endOfFrame) those waiting for the end of the frame.
		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done) continue;
				if (endOfFrame ? !(c.m_wait is WaitForEndOfFrame) : (c.m_wait is WaitForEndOfFrame || c.m_lastStep == Time.frameCount)) continue;
				if (!Ready(c.m_wait, c)) continue;
				Step(c);
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		static bool Ready(object wait, Coroutine c)
		{
			if (wait is WaitForSeconds) return Time.time >= c.m_resumeAt;
			if (wait is WWW w) return w.isDone;
			if (wait is AsyncOperation op) return op.isDone;
			if (wait is Coroutine inner) return inner.m_done;
			// Any other yielded object counts as ready at once, so the coroutine resumes on the
			// next frame after Update, as it does for null; Unity instead holds WaitForFixedUpdate
			// until after the physics step.
			return true;
		}

		static void Step(Coroutine c)
		{
			c.m_wait = null;
			c.m_lastStep = Time.frameCount;
			while (!c.m_done)
			{
				IEnumerator top = c.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.m_done = true; return; }
				if (c.m_done) return;
				if (!more)
				{
					c.m_stack.Pop();
					if (c.m_stack.Count == 0) c.m_done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.m_stack.Push(nested); continue; }
				if (y is WaitForSeconds s) c.m_resumeAt = Time.time + s.m_seconds;
				c.m_wait = y;
				return;
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time)
		{
			s_invokes.Add(new Invocation { owner = owner, name = name, at = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			s_invokes.RemoveAll(i => i.owner == owner && (name == null || i.name == name));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			return s_invokes.Exists(i => i.owner == owner && (name == null || i.name == name));
		}

		internal static void RunInvokes()
		{
			foreach (Invocation i in s_invokes.ToArray())
			{
				if (i.at > Time.time || !s_invokes.Contains(i)) continue;
				if (i.owner == null) { s_invokes.Remove(i); continue; }
				s_invokes.Remove(i);
				MethodInfo m = Messages.FindMethod(i.owner.GetType(), i.name, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
				else Messages.Invoke(i.owner, m, null);
			}
		}

		internal static void Reset() { s_coroutines.Clear(); s_invokes.Clear(); }
	}
}
