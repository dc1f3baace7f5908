/*
 * Adds listener management to any IListenable by forwarding the reset, add, remove and fire calls
 * to its Broadcaster, so an implementer only has to expose that property.
 */
using System;
using UnityEngine;

public static class ListenableExtensions
{
    public static void ResetListeners<TEventKey>(this IListenable<TEventKey> instance)
    {
        instance.Broadcaster.ResetListeners();
    }

    /// <summary>
    /// Callbacks take the event key and an untyped data object, so a listener casts the data to the
    /// type it expects.
    /// </summary>
    public static void AddListener<TEventKey>(this IListenable<TEventKey> instance, TEventKey eventType, Action<TEventKey, object> callBack)
    {
        instance.Broadcaster.AddListener(eventType, callBack);
    }

    public static void RemoveListener<TEventKey>(this IListenable<TEventKey> instance, TEventKey eventType, Action<TEventKey, object> callBack)
    {
        instance.Broadcaster.RemoveListener(eventType, callBack);
    }

    public static void FireListeners<TEventKey>(this IListenable<TEventKey> instance, TEventKey eventType, object optionalData = null)
    {
        instance.Broadcaster.FireListeners(eventType, optionalData);
    }
}
