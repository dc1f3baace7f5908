using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.LiveEvent
{
    /// <summary>
    /// The stored events of the mock LiveEvent Service, kept in memory by ID.
    /// </summary>
    public partial class LiveEventBackendServiceMockImpl
    {
        private readonly Dictionary<string, LiveEventRO> _events = new Dictionary<string, LiveEventRO>();

        /// <summary>
        /// Stores a new LiveEvent; fails when the ID is already taken.
        /// </summary>
        public void CreateLiveEvent(string i_id, LiveEventRO i_data, Action onSuccess, Action<GameBackendServiceException> onError)
        {
            if (_events.ContainsKey(i_id))
            {
                if (onError != null) onError(new GameBackendServiceException("LiveEvent " + i_id + " already exists."));
                return;
            }
            _events.Add(i_id, i_data);
            if (onSuccess != null) onSuccess();
        }

        /// <summary>
        /// Replaces a stored LiveEvent; fails when there is none with that ID.
        /// </summary>
        public void UpdateLiveEvent(string i_id, LiveEventRO i_data, Action onSuccess, Action<GameBackendServiceException> onError)
        {
            if (!_events.ContainsKey(i_id))
            {
                if (onError != null) onError(new GameBackendServiceException("LiveEvent " + i_id + " does not exist."));
                return;
            }
            _events[i_id] = i_data;
            if (onSuccess != null) onSuccess();
        }

        /// <summary>
        /// Gets a stored LiveEvent, or the active one when the ID is its own.
        /// </summary>
        public void GetLiveEvent(string i_id, Action<LiveEventRO> onSuccess, Action<GameBackendServiceException> onError)
        {
            LiveEventRO liveEvent;
            if (_events.TryGetValue(i_id, out liveEvent))
            {
                if (onSuccess != null) onSuccess(liveEvent);
                return;
            }
            GetActiveLiveEvent(active =>
            {
                if (active.ID == i_id)
                {
                    if (onSuccess != null) onSuccess(active);
                }
                else if (onError != null)
                {
                    onError(new GameBackendServiceException("LiveEvent " + i_id + " does not exist."));
                }
            }, onError);
        }
    }
}
