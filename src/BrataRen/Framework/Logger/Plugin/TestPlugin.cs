/*
 * Keeps each enabled log formatter in memory so the latest one can be read back and the record
 * wiped with Clear.
 */
using System.Collections.Generic;

namespace BrataRen.Framework.Logger.Plugin
{
    public class TestPlugin : IPlugin
    {
        private List<LogFormatter> stack = new List<LogFormatter>();

        public TestPlugin()
        {
            
        }

        public void Write(LogFormatter i_logFormatter)
        {
            // Disabled formatters are dropped without being recorded.
            if (!i_logFormatter.isEnabled) return;
            stack.Add(i_logFormatter);
        }

        /// <summary>
        /// Returns the most recently written formatter without removing it, or null when none is
        /// recorded.
        /// </summary>
        public LogFormatter Pop()
        {
            LogFormatter res = null;

            if (stack.Count > 0)
                res = stack[stack.Count - 1];

            return res;
        }

        public void Clear()
        {
            stack.Clear();
        }
    }
}
