/// <summary>
/// Exposes an event broadcaster keyed by TEventKey for others to listen on.
/// </summary>
public interface IListenable<TEventKey>
{
    EventBroadcaster<TEventKey> Broadcaster { get; }
}
