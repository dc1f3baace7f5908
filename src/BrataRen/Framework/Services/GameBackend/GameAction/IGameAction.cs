/*
 * Sends one GameActionRequest to the backend and reports either a GameActionResponse or an error.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend.GameAction
{
    public interface IGameAction
    {
        void Do(GameActionRequest actionRequest, Action<GameActionResponse> onSuccess, Action<GameBackendServiceException> onError);
    }
}
