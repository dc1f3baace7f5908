/*
 * The mock's answers to the common queries: the server time is this device's UTC clock in
 * seconds, and the remote settings ask for no update and carry no extra values.
 */
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.Common
{
    public partial class CommonBackendSubServiceMockImpl
    {
        public void GetCurrentServerUTC(string i_callbackPayload, Action<string, double?, double?> onSuccess, Action<GameBackendServiceException> onError)
        {
            double now = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            if (onSuccess != null) onSuccess(i_callbackPayload, now, null);
        }

        public void GetApplicationSettings(string i_applicationID, Action<RemoteAppSettings> onSuccess, Action<GameBackendServiceException> onError)
        {
            RemoteAppSettings settings = new RemoteAppSettings();
            settings.ForceUpdate = false;
            settings.DataMap = new Dictionary<String, String>();
            if (onSuccess != null) onSuccess(settings);
        }
    }
}
