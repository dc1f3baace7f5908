/*
 * Always returns a new MockPlayerProfile after passing a notice to GameBackendService.LogMock.
 */
using System;

using BrataRen.Framework.Services.GameBackend.PlayerProfile.Mock;

namespace BrataRen.Framework.Services.GameBackend.PlayerProfile
{
	public static class PlayerProfileFactory
	{
		public static IPlayerProfile GetPlayerProfileAdapter(String type = null)
		{
			GameBackendService.LogMock ("[PlayerProfileFactory] Using the mock adapter for the player profile.");

			return new MockPlayerProfile ();
		}
	}
}
