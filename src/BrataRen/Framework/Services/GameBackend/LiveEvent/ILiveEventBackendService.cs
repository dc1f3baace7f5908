/*
 * Live events on the backend, stored as LiveEventRO records keyed by a string ID. Callers can
 * create, update and fetch an event by ID, fetch the active event, and ask whether a given ID is
 * active. Every call reports through a success callback and a GameBackendServiceException
 * callback.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend.LiveEvent
{
    public enum EnumLiveEventStatus
    {
        NOT_STARTED,
        TEASER,
        STARTED,
        ENDED
    }

    public interface ILiveEventBackendService
    {
        void CreateLiveEvent(string i_id, LiveEventRO i_data, Action onSuccess, Action<GameBackendServiceException> onError);

        void UpdateLiveEvent(string i_id, LiveEventRO i_data, Action onSuccess, Action<GameBackendServiceException> onError);

        void GetLiveEvent(string i_id, Action<LiveEventRO> onSuccess, Action<GameBackendServiceException> onError);

        void GetActiveLiveEvent(Action<LiveEventRO> onSuccess, Action<GameBackendServiceException> onError);

        void IsLiveEventActive(string i_id, Action<bool> onSuccess, Action<GameBackendServiceException> onError);
    }
}
