/*
 * Severity levels with implicit values from Verbose at 0 up to Fatal at 5, and Custom taking 6, so
 * a numeric comparison places Custom above Fatal.
 */
namespace BrataRen.Framework.Logger
{
    public enum LogLevel
    {
        Verbose,
        Debug,
        Info,
        Warning,
        Critical,
        Fatal,
        
        Custom
    }
}
