/*
 * Holds a list of log plugins and passes each log entry on to all of them, and is itself an
 * IPlugin so it can be written to like a single plugin. Plugins are matched by exact runtime type.
 * At most one instance of each concrete type can be added, and a derived type never matches a
 * lookup for its base type. Write hands the formatter to every plugin in the order they were
 * added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrataRen.Framework.Logger.Plugin
{
    public class PluginContainer : IPlugin
    {
        private List<IPlugin> plugins = new List<IPlugin>();

        public PluginContainer()
        {

        }

        public void AddPlugin(IPlugin i_plugin)
        {
            // The duplicate check compares exact runtime types, not instances. A null plugin fails
            // at GetType with a NullReferenceException before anything is added.
            if (HasPlugin(i_plugin.GetType())) throw new ArgumentException("The plugin of " + i_plugin.GetType() + " is already added.");
            plugins.Add(i_plugin);
        }

        public void RemovePlugin(IPlugin i_plugin)
        {
            // Removing a plugin that was never added does nothing.
            if (plugins.Contains(i_plugin))
                plugins.Remove(i_plugin);
        }

        public void ClearPlugins()
        {
            plugins.Clear();
        }

        /// <summary>
        /// True when at least one plugin of any type is registered.
        /// </summary>
        public bool HasPlugin()
        {
            return plugins.Count > 0;
        }

        public bool HasPlugin<T>()
        {
            return HasPlugin(typeof(T));
        }

        public bool HasPlugin(Type i_type)
        {
            bool res = false;
            for (int i = 0, total = plugins.Count; i < total; i++)
            {
                if (plugins[i].GetType() == i_type)
                {
                    res = true;
                    break;
                }
            }
                
            return res;
        }

        /// <summary>
        /// Returns default(T), which is null for reference types, when no plugin has exactly type
        /// T.
        /// </summary>
        public T GetPlugin<T>()
        {
            T res = default(T);

            for (int i = 0, total = plugins.Count; i < total; i++)
            {
                if (plugins[i].GetType() == typeof(T))
                {
                    res = (T)(object)plugins[i];
                    break;
                }
            }

            return res;
        }

        public IPlugin GetPlugin(Type i_type)
        {
            IPlugin res = null;

            for (int i = 0, total = plugins.Count; i < total; i++)
            {
                if (plugins[i].GetType() == i_type)
                {
                    res = plugins[i];
                    break;
                }
            }

            return res;
        }

        public void Write(LogFormatter i_logFormatter)
        {
            // Plugins receive the formatter in the order they were added.
            for (int i = 0, total = plugins.Count; i < total; i++)
            {
                plugins.ElementAt(i).Write(i_logFormatter);
            }
        }
    }   
}
