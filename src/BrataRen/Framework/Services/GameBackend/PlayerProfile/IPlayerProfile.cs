/*
 * Sets the player's display name, optionally requiring it to be unique, and fetches
 * PlayerProfileData. The shouldBeUnique overload matches the attributes of the setDisplayName
 * backend event.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend.PlayerProfile
{
    public interface IPlayerProfile
    {
        void SetDisplayName(string displayName, Action onSuccess, Action<GameBackendServiceException> onError);

        void SetDisplayName(string displayName, bool shouldBeUnique, Action onSuccess, Action<GameBackendServiceException> onError);
        
        void GetPlayerProfileData(Action<PlayerProfileData> onSuccess, Action<GameBackendServiceException> onError);
    }
}
