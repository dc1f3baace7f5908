/*
 * Loads the active live event from the game backend. On success it builds the event's data (kept
 * progress for the same event wins), the event and its details from Resources, then raises
 * OnEventLoaded; when the backend has no live event service or reports an error it raises
 * OnEventFailedToLoad. SetEventOffline drops the loaded event.
 */
using System;
using BrataRen.Bounzy;
using BrataRen.Framework.Services.GameBackend;
using BrataRen.Framework.Services.GameBackend.LiveEvent;
using UnityEngine;

public class LiveEventService : ILiveEventService
{
    public event Action OnEventLoaded;
    public event Action OnEventFailedToLoad;

    private LiveEvent liveEvent;

    public LiveEventData EventData { get; private set; }

    public LiveEventDetails EventDetails { get; private set; }

    public void Awake()
    {
    }

    public void Start()
    {
    }

    public void Destroy()
    {
    }

    public void LoadEvent()
    {
        ILiveEventBackendService backend = GameServices.GetBackendService().GetLiveEventBackendService();
        if (backend == null)
        {
            OnLoadFailed(new GameBackendServiceException("Live events are not enabled."));
            return;
        }
        backend.GetActiveLiveEvent(OnLoaded, OnLoadFailed);
    }

    private void OnLoaded(LiveEventRO ro)
    {
        EventData = LiveEventFactory.Create(ro);
        liveEvent = new LiveEvent(ro);
        EventDetails = LiveEventFactory.LoadEventDetailsFromJson(liveEvent);
        if (OnEventLoaded != null)
        {
            OnEventLoaded();
        }
    }

    private void OnLoadFailed(GameBackendServiceException ex)
    {
        Debug.Log("[LiveEventService] Loading the live event failed: " + ex.Message);
        if (OnEventFailedToLoad != null)
        {
            OnEventFailedToLoad();
        }
    }

    public LiveEvent GetEvent()
    {
        return liveEvent;
    }

    public void SetEventOffline()
    {
        liveEvent = null;
        EventData = null;
        EventDetails = null;
    }

    public bool IsEventLoaded()
    {
        return liveEvent != null;
    }
}
