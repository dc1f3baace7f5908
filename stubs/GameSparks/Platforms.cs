// Stands in for the GameSparks SDK's platform contracts that src/GameSparks/Platforms extends (nothing uses them).
namespace GameSparks.Platforms
{
	public interface IGameSparksTimer
	{
	}

	public interface IGameSparksWebSocket
	{
	}
}
