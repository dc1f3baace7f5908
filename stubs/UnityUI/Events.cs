// Stand-in for UnityEngine.Events (UnityAction, UnityEvent): listeners added in code, invoked in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		protected readonly List<System.Delegate> listeners = new List<System.Delegate>();

		/// <summary>
		/// This stub holds only listeners added in code, so this clears them all; Unity's
		/// RemoveAllListeners also clears only those and keeps the persistent listeners set in the
		/// Inspector.
		/// </summary>
		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		protected void Add(System.Delegate call)
		{
			if (call != null)
			{
				listeners.Add(call);
			}
		}

		protected void Remove(System.Delegate call)
		{
			// Unity removes every registration of the same target and method.
			listeners.RemoveAll(d => d.Equals(call));
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			Remove(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				call();
			}
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			Remove(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray())
			{
				call(arg0);
			}
		}
	}
}
