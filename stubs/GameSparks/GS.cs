// Stands in for the GameSparks SDK's core types (GS, GSData, GSRequestData) and the namespaces the game imports; every backend adapter the game uses is its own mock.
namespace GameSparks.Core
{
	public static class GS
	{
		public static string Version
		{
			get { return "stand-in"; }
		}
	}

	public class GSData
	{
	}

	public class GSRequestData : GSData
	{
	}
}
