// Stand-in for the engine's coroutine scheduler and yield instructions (Coroutine, WaitForSeconds, ...), plus Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingFor;
		internal int resumeFrame;
		internal float resumeTime;
		internal bool realtime;
		internal bool endOfFrame;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// This is always true in this stub, whereas Unity reports whether the actual operation has
		/// finished.
		/// </summary>
		public virtual bool isDone { get { return true; } }
	}
}

namespace UnityEngine.StandIn
{
	internal static class Coroutines
	{
		static readonly List<Coroutine> _running = new List<Coroutine>();

		public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!owner || !owner._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			_running.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.waitingFor = null;
			c.endOfFrame = false;
			c.realtime = false;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || c.done)
			{
				c.done = true;
				if (_inFramePhase)
					ResumeWaiters(c);
				return;
			}
			object y = c.routine.Current;
			c.resumeFrame = Time.frameCount + 1;
			c.resumeTime = 0f;
			if (y is WaitForSeconds ws)
				c.resumeTime = Time.time + ws.seconds;
			else if (y is WaitForEndOfFrame)
				c.endOfFrame = true;
			else if (y is Coroutine nested)
				c.waitingFor = nested;
			else if (y is IEnumerator inner && !(y is CustomYieldInstruction))
				c.waitingFor = c.owner.StartCoroutine(inner);
			else if (y is CustomYieldInstruction || y is AsyncOperation)
				c.waitingFor = y;
		}

		static bool _inFramePhase;

		// A coroutine waiting on one that just finished goes on in the same frame.
		static void ResumeWaiters(Coroutine finished)
		{
			foreach (Coroutine w in _running.ToArray())
				if (w.waitingFor == finished && Alive(w) && Ready(w))
					Step(w);
		}

		static bool Ready(Coroutine c)
		{
			if (c.endOfFrame || Time.frameCount < c.resumeFrame)
				return false;
			if (c.resumeTime > 0f && Time.time < c.resumeTime)
				return false;
			object w = c.waitingFor;
			if (w is Coroutine nested)
				return nested.done;
			if (w is CustomYieldInstruction cy)
				return !cy.keepWaiting;
			if (w is AsyncOperation op)
				return op.isDone;
			return true;
		}

		static bool Alive(Coroutine c)
		{
			return !c.done && c.owner && c.owner._gameObject.activeInHierarchy;
		}

		public static void RunFrame()
		{
			_inFramePhase = true;
			try
			{
				foreach (Coroutine c in _running.ToArray())
				{
					if (!Alive(c))
					{
						c.done = true;
						continue;
					}
					if (Ready(c))
						Step(c);
				}
			}
			finally
			{
				_inFramePhase = false;
			}
			_running.RemoveAll(c => c.done);
		}

		public static void RunEndOfFrame()
		{
			foreach (Coroutine c in _running.ToArray())
			{
				if (!c.endOfFrame)
					continue;
				if (!Alive(c))
				{
					c.done = true;
					continue;
				}
				Step(c);
			}
			_running.RemoveAll(c => c.done);
		}

		public static void Stop(MonoBehaviour owner, Coroutine c)
		{
			if (c != null && c.owner == owner)
				c.done = true;
		}

		public static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in _running)
				if (c.owner == owner && c.routine == routine)
					c.done = true;
		}

		public static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in _running)
				if (c.owner == owner && c.methodName == methodName)
					c.done = true;
		}

		public static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in _running)
				if (ReferenceEquals(c.owner, owner))
					c.done = true;
		}

		public static void Reset()
		{
			foreach (Coroutine c in _running)
				c.done = true;
			_running.Clear();
		}
	}
}
