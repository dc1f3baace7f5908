/*
 * Always returns a new MockGameAction for game actions, after passing a notice to
 * GameBackendService.LogMock.
 */
using System;

using BrataRen.Framework.Services.GameBackend.GameAction.Mock;

namespace BrataRen.Framework.Services.GameBackend.GameAction
{
	public static class GameActionFactory
	{
		public static IGameAction GetGameActionAdapter(String type = null)
		{
			GameBackendService.LogMock ("[GameActionFactory] Using the mock adapter for game action.");

			return new MockGameAction ();
		}
	}
}
