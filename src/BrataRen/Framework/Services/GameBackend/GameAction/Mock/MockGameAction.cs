/*
 * Answers every game action request at once with a success response that wraps an empty GSData.
 * onError is never called.
 */
using System;

using GameSparks.Core;

namespace BrataRen.Framework.Services.GameBackend.GameAction.Mock
{
	public class MockGameAction : IGameAction
	{
		public MockGameAction() { }

		public void Do(GameActionRequest actionRequest, Action<GameActionResponse> onSuccess, Action<GameBackendServiceException> onError)
		{
			onSuccess(new GameActionResponse(new GSData()));
		}
	}
}
