/*
 * Provides a static publish/subscribe bus keyed by event value, with a separate dispatcher for
 * each event type argument, because a static field of a generic class exists once per closed type.
 * Listeners receive an optional parameter dictionary, and a publish reaches only the actions
 * registered under that exact key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.Framework.Bridge
{
	static class EventBridge<TEventType>
	{
		static readonly EventDispatcher<TEventType> GameDispatcher = new EventDispatcher<TEventType>();

		public static void PublishEvent(TEventType anEvent, Dictionary<string, object> parameters = null)
		{
			GameDispatcher.OnEvent(anEvent, parameters);
		}

		public static void AddListener(TEventType anEvent, Action<Dictionary<string, object>> action)
		{
			GameDispatcher.RegisterEvent(anEvent, action);
		}

		public static void RemoveListener(TEventType anEvent, Action<Dictionary<string, object>> action)
		{
			GameDispatcher.RemoveEvent(anEvent, action);
		}
	}

	class EventDispatcher<T>
	{
		readonly Dictionary<T, List<Action<Dictionary<string, object>>>> _eventBindings = new Dictionary<T, List<Action<Dictionary<string, object>>>>();

		public void OnEvent(T anEvent, Dictionary<string, object> parameters)
		{
			if (!_eventBindings.ContainsKey(anEvent))
				return;

			// Dispatches over a copy, so a listener that registers or removes actions during
			// dispatch does not disturb this loop; its changes take effect on the next publish.
			var actionList = new List<Action<Dictionary<string, object>>>(_eventBindings[anEvent]);

			for (var i = 0; i < actionList.Count; i++)
			{
				actionList[i](parameters);
			}
		}    

		public void RegisterEvent(T anEvent, Action<Dictionary<string, object>> action)
		{
			if (!_eventBindings.ContainsKey(anEvent))
			{
				_eventBindings.Add(anEvent, new List<Action<Dictionary<string, object>>>());
			}
			// Registering the same delegate twice under one key is ignored, so it is invoked once
			// per publish.
			if (!_eventBindings[anEvent].Contains(action))
			{
				_eventBindings[anEvent].Add(action);
			}
		}

		/// <summary>
		/// Does nothing when the key or the action is unknown; the key's list stays in the
		/// dictionary even after it becomes empty.
		/// </summary>
		public void RemoveEvent(T anEvent, Action<Dictionary<string, object>> action)
		{
			if (!_eventBindings.ContainsKey(anEvent))
			{
				return;
			}
			if (_eventBindings[anEvent].Contains(action))
			{
				_eventBindings[anEvent].Remove(action);
			}
		}
	}
}
