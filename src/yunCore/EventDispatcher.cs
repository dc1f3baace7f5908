/*
 * One static event bus for the whole game: listeners register a parameterless callback for an
 * EventName and Broadcast calls every callback registered for it. A listener may add or remove
 * listeners while a broadcast runs; that broadcast still calls the ones registered when it began.
 */
using System;
using System.Collections.Generic;

namespace yunCore
{
    public static class EventDispatcher
    {
        private static readonly Dictionary<EventName, List<Action>> listeners = new Dictionary<EventName, List<Action>>();

        public static void AddListener(EventName eventName, Action callback)
        {
            List<Action> list;
            if (!listeners.TryGetValue(eventName, out list))
            {
                list = new List<Action>();
                listeners.Add(eventName, list);
            }
            list.Add(callback);
        }

        public static void RemoveListener(EventName eventName, Action callback)
        {
            List<Action> list;
            if (listeners.TryGetValue(eventName, out list))
            {
                list.Remove(callback);
            }
        }

        public static void Broadcast(EventName eventName)
        {
            List<Action> list;
            if (!listeners.TryGetValue(eventName, out list))
            {
                return;
            }
            Action[] callbacks = list.ToArray();
            for (int i = 0; i < callbacks.Length; i++)
            {
                callbacks[i]();
            }
        }
    }
}
