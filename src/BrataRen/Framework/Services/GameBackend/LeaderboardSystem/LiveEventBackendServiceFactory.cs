/*
 * Ignores the requested type and returns a new LiveEventBackendServiceMockImpl on every call,
 * logging each time through GameBackendService.LogMock. Both GameBackendService call paths
 * therefore get the mock.
 */
using BrataRen.Framework.Services.GameBackend.LiveEvent;

namespace BrataRen.Framework.Services.GameBackend.LeaderboardSystem
{
    public static class LiveEventBackendServiceFactory
    {
        //------------------------------------------------------------------------
        public static ILiveEventBackendService GetLiveEventBakendServiceAdapter(string type = null)
        {
            GameBackendService.LogMock("[LiveEventBackendServiceFactory] Using the mock adapter for the live event.");
            return new LiveEventBackendServiceMockImpl();
        }
    }
}
