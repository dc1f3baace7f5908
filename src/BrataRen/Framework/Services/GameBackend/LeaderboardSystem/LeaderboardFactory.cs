/*
 * Hands out a new MockLeaderboard on every call, whatever type is asked for, and logs each
 * hand-out through GameBackendService.LogMock.
 */
using BrataRen.Framework.Services.GameBackend.LeaderboardSystem.Mock;

namespace BrataRen.Framework.Services.GameBackend.LeaderboardSystem
{
	public static class LeaderboardFactory
	{
		//------------------------------------------------------------------------
		public static ILeaderboard GetLeaderboardAdapter(string type = null)
		{
            GameBackendService.LogMock("[LeaderboardFactory] Using the mock adapter for the leaderboard.");
            return new MockLeaderboard();
		}
	}
}
