/*
 * Loads a live event and reports success or failure through events. Its data and details are read
 * through properties, and the event can be set offline.
 */
using System;
using BrataRen.Framework.Services;
using BrataRen.Bounzy;

public interface ILiveEventService : IProvider
{

    event Action OnEventLoaded;
    event Action OnEventFailedToLoad;

    LiveEventData EventData { get; }
    LiveEventDetails EventDetails { get; }

    void LoadEvent();

    LiveEvent GetEvent();
    void SetEventOffline();
    bool IsEventLoaded();
}
