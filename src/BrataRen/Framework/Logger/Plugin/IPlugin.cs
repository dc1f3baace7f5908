/*
 * Log output target whose Write receives a LogFormatter to emit.
 */
namespace BrataRen.Framework.Logger.Plugin
{
    public interface IPlugin
    {
        void Write(LogFormatter i_logFormatter);
    }
}
