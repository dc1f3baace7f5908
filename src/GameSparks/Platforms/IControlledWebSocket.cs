/*
 * Web socket contract driven from outside: it has an id, calls that raise close, open, error and
 * message, and a bool-returning Update.
 */
namespace GameSparks.Platforms
{
    public interface IControlledWebSocket : IGameSparksWebSocket 
    {
        int SocketId { get; }
        void TriggerOnClose();
        void TriggerOnOpen();
        void TriggerOnError(string message);
        void TriggerOnMessage(string message);
        bool Update();
    }
}
