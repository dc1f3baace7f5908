/*
 * A lazily created registry that maps context names to Context components found in the scene. Init
 * scans every active Context and registers each one under its ContextName. The indexer rescans on
 * a miss, so contexts added later are still found on their first lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace BrataRen.DataBinding.Core
{
    public class ContextManager
    {
        private static ContextManager contextManager;
        public static ContextManager Inst
        {
            get
            {
                if (contextManager == null)
                {
                    contextManager = new ContextManager();
                }
                return contextManager;
            }
        }

        Dictionary<string, Context> registeredContexts = new Dictionary<string, Context>();

        public ContextManager()
        {

        }

        public void Init()
        {
            RegisterAllContexts();
        }

        /// <summary>
        /// The first registration of an id wins. A duplicate is refused with a warning and the
        /// method returns false.
        /// </summary>
        public bool RegisterContext(string id, Context context)
        {
            if (registeredContexts.ContainsKey(id))
            {
                Debug.LogWarning(string.Format("Warning: Context with id: {0} has already been registered.", id));
                return false;
            }
            
            registeredContexts.Add(id, context);

            return true;
        }

        void RegisterAllContexts()
        {
            // When several contexts share a name, only the first one returned here is kept,
            // because RegisterContext rejects the rest.
            Context[] contexts = UnityEngine.Object.FindObjectsOfType<Context>();
            foreach (var context in contexts)
            {
                Debug.Log(string.Format("Found and registered context with name: {0} in ContextManager", context.ContextName));
                RegisterContext(context.ContextName, context);
            }
        }

        public bool DeregisterContext(string id)
        {
            if (!registeredContexts.ContainsKey(id))
            {
                Debug.LogWarning(string.Format("Warning: Context with id: {0} has not been registered.", id));
                return false;
            }

            registeredContexts.Remove(id);

            return true;
        }

        public Context this[string id]
        {
            get
            {
                if (!registeredContexts.ContainsKey(id))
                {
                    // Every lookup of an unknown id repeats this scene search, and it returns null
                    // if the id is still absent.
                    RegisterAllContexts();
                    if (!registeredContexts.ContainsKey(id))
                        return null;
                }
                return registeredContexts[id];
            }
        }
    }
}
