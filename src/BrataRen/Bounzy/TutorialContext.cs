/*
 * Keeps a set of named tutorial triggers and raises OnTriggerAdd or OnTriggerRemove after each add
 * or remove, so listeners can react to changes in tutorial state.
 */
using System;
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
    public class TutorialContext
    {
        public readonly HashSet<string> activeTriggers = new HashSet<string>();

        public delegate void UpdateHandler(string triggerName);

        public event UpdateHandler OnTriggerAdd;

        public event UpdateHandler OnTriggerRemove;

        public bool HasTrigger(string triggerName)
        {
            return activeTriggers.Contains(triggerName);
        }

        public void AddTrigger(string triggerName)
        {
            // The event fires on every call, even when the name was already in the set.
            activeTriggers.Add(triggerName);
            if (OnTriggerAdd != null)
            {
                OnTriggerAdd(triggerName);
            }
        }

        public void RemoveTrigger(string triggerName)
        {
            activeTriggers.Remove(triggerName);
            if (OnTriggerRemove != null)
            {
                OnTriggerRemove(triggerName);
            }
        }
    }
}
