/*
 * Writes log lines for one category. Each line is printed to the Unity console at the matching
 * severity and handed as a LogFormatter to GGLogger's plugins; a writer made with forceStack also
 * records where the line was logged from.
 */
using System;
using UnityEngine;

namespace BrataRen.Framework.Logger
{
    public class LogWriter
    {
        private string category;
        private bool forceStack;

        public LogWriter(string category, bool forceStack)
        {
            this.category = category;
            this.forceStack = forceStack;
        }

        public void Log(LogLevel level, string message, string color)
        {
            LogFormatter formatter = new LogFormatter(level, category, message, color, forceStack ? Environment.StackTrace : null);
            if (formatter.isEnabled)
            {
                string text = formatter.ToString();
                if (level >= LogLevel.Critical && level != LogLevel.Custom)
                {
                    UnityEngine.Debug.LogError(text);
                }
                else if (level == LogLevel.Warning)
                {
                    UnityEngine.Debug.LogWarning(text);
                }
                else
                {
                    UnityEngine.Debug.Log(text);
                }
            }
            GGLogger.Plugins.Write(formatter);
        }
    }
}
