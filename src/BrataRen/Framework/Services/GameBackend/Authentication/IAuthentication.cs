/*
 * Backend login contract. Authenticate reports either completion or a GameBackendServiceException,
 * and IsPlayerActive returns an active flag together with a reason string.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend.Authentication
{
    public interface IAuthentication
    {
        bool IsAuthenticated { get; }

        void Authenticate(Action onSuccess, Action<GameBackendServiceException> onError);

        void IsPlayerActive(Action<bool, string> onSuccess, Action<GameBackendServiceException> onError);
    }
}
