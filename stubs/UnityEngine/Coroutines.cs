// Stand-in for Unity's coroutine scheduler and its yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// This is always done at full progress, so a coroutine that yields it resumes on the next
		/// frame. Unity reports the real progress and is not done until the work completes.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	// Unity runs these as nested enumerators: keepWaiting is asked once a frame.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}
	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_Until;
		public WaitForSecondsRealtime(float time) { m_Until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_Until; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Phase { Update, Fixed, EndOfFrame }
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Method;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal Phase m_Phase;
		internal int m_Frame;
		internal float m_Until = float.MinValue;
		internal Coroutine m_WaitFor;
		internal List<Coroutine> m_Waiters = new List<Coroutine>();
	}

	internal static class Coroutines
	{
		static List<Coroutine> s_Running = new List<Coroutine>();

		internal static void Reset() { s_Running.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method = null)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
			c.m_Stack.Push(routine);
			s_Running.Add(c);
			Step(c);
			return c;
		}

		// Runs the coroutine until it yields something that waits.
		static void Step(Coroutine c)
		{
			c.m_WaitFor = null;
			c.m_Until = float.MinValue;
			while (!c.m_Done)
			{
				if (c.m_Stack.Count == 0) { Finish(c); return; }
				IEnumerator e = c.m_Stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
				if (c.m_Done) return;
				if (!more) { c.m_Stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
				var other = y as Coroutine;
				if (other != null)
				{
					if (other.m_Done) continue;
					c.m_WaitFor = other;
					other.m_Waiters.Add(c);
				}
				c.m_Frame = Time.frameCount;
				c.m_Phase = y is WaitForFixedUpdate ? Coroutine.Phase.Fixed : y is WaitForEndOfFrame ? Coroutine.Phase.EndOfFrame : Coroutine.Phase.Update;
				if (y is WaitForSeconds) c.m_Until = Time.time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			if (c.m_Done) return;
			c.m_Done = true;
			s_Running.Remove(c);
			foreach (Coroutine w in c.m_Waiters)
				if (!w.m_Done && w.m_WaitFor == c) Step(w);
		}

		// Resumes the coroutines waiting for this phase that yielded before this frame's phase.
		internal static void Run(Coroutine.Phase phase)
		{
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Done || c.m_Phase != phase || c.m_WaitFor != null) continue;
				if (phase != Coroutine.Phase.EndOfFrame && c.m_Frame >= Time.frameCount) continue;
				if (phase == Coroutine.Phase.EndOfFrame && c.m_Frame > Time.frameCount) continue;
				if (Time.time < c.m_Until) continue;
				Step(c);
			}
		}

		internal static void Stop(MonoBehaviour owner, Coroutine routine, IEnumerator e, string method)
		{
			foreach (Coroutine c in s_Running.ToArray())
				if (c.m_Owner == (object)owner && (c == (object)routine || (e != null && c.m_Routine == e) || (method != null && c.m_Method == method)))
					Finish(c);
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Running.ToArray())
				if (c.m_Owner == (object)owner) Finish(c);
		}
	}
}
