/*
 * Shared backend queries: the current server UTC, whose success callback receives a string and two
 * nullable doubles, and the remote settings for a given application ID.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend.Common
{
    public interface ICommonBackendSubService
    {
        void GetCurrentServerUTC(string i_callbackPayload, Action<string, double?, double?> onSuccess, Action<GameBackendServiceException> onError);

        void GetApplicationSettings(string i_applicationID, Action<RemoteAppSettings> onSuccess, Action<GameBackendServiceException> onError);
    }
}
