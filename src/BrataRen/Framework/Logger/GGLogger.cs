/*
 * Hands out one LogWriter per category, named by a string or by a type. Every line a writer logs
 * goes to the Unity console and to the plugins added to Plugins. Lines below minimumLevel are
 * passed on marked as disabled.
 */
using System;
using System.Collections.Generic;
using BrataRen.Framework.Logger.Plugin;

namespace BrataRen.Framework.Logger
{
    public static class GGLogger
    {
        public const string DEFAULT_MOCK_LOG_COLOR = "#00A0FF";

        public static LogLevel minimumLevel = LogLevel.Verbose;

        public static readonly PluginContainer Plugins = new PluginContainer();

        private static Dictionary<string, LogWriter> writers = new Dictionary<string, LogWriter>();

        public static LogWriter GetLogWriter(string category)
        {
            return GetLogWriter(category, false);
        }

        public static LogWriter GetLogWriter(Type type, bool forceStack = false)
        {
            return GetLogWriter(type.Name, forceStack);
        }

        private static LogWriter GetLogWriter(string category, bool forceStack)
        {
            string key = category + (forceStack ? "/stack" : "");
            LogWriter writer;
            if (!writers.TryGetValue(key, out writer))
            {
                writer = new LogWriter(category, forceStack);
                writers.Add(key, writer);
            }
            return writer;
        }
    }
}
