/*
 * One logged line: its level, category, text, display colour (a hex string or null) and, when
 * asked for, the stack it was logged from. isEnabled tells whether the level reaches
 * GGLogger.minimumLevel.
 */
namespace BrataRen.Framework.Logger
{
    public class LogFormatter
    {
        public LogFormatter(LogLevel level, string category, string message, string color, string stackTrace)
        {
            this.level = level;
            this.category = category;
            this.message = message;
            this.color = color;
            this.stackTrace = stackTrace;
        }

        public LogLevel level { get; private set; }
        public string category { get; private set; }
        public string message { get; private set; }
        public string color { get; private set; }
        public string stackTrace { get; private set; }

        public bool isEnabled
        {
            get { return level >= GGLogger.minimumLevel; }
        }

        public override string ToString()
        {
            string text = "[" + category + "] " + message;
            if (stackTrace != null)
            {
                text += "\n" + stackTrace;
            }
            return text;
        }
    }
}
