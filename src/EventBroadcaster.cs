/*
 * Keeps an ordered list of callbacks for each event key. When a key is fired, each callback gets
 * the key and an optional payload. Firing a key that has no listeners does nothing.
 */
using System;
using System.Collections.Generic;

public class EventBroadcaster<TEventKey>
{
    private Dictionary<TEventKey, List<Action<TEventKey, object>>> _listeners;

    public EventBroadcaster()
    {
        _listeners = new Dictionary<TEventKey, List<Action<TEventKey, object>>>();
    }

    public void ResetListeners()
    {
        _listeners = new Dictionary<TEventKey, List<Action<TEventKey, object>>>();
    }

    public void AddListener( TEventKey eventType, Action<TEventKey, object> callBack )
    {
        if( !_listeners.ContainsKey( eventType ) )
        {
            _listeners[ eventType ] = new List<Action<TEventKey, object>>();
        }
        // Delegates compare equal when they wrap the same method on the same target. Adding one
        // twice therefore keeps a single entry, and it fires once.
        if( !_listeners[ eventType ].Contains( callBack ) )
        {
            _listeners[ eventType ].Add( callBack );
        }
    }

    public void RemoveListener( TEventKey eventType, Action<TEventKey, object> callBack )
    {
        if( _listeners.ContainsKey( eventType ) && _listeners[ eventType ].Contains( callBack ) )
        {
            _listeners[ eventType ].Remove( callBack );
        }
    }

    public void FireListeners( TEventKey eventType, object optionalData = null )
    {
        if( _listeners.ContainsKey( eventType ) )
        {
            // Listeners must not add or remove listeners for this key while it fires, because
            // enumerating a changed List throws InvalidOperationException.
            foreach( Action<TEventKey, object> earListener in _listeners[ eventType ] )
			{
                earListener.Invoke( eventType, optionalData );
			}
		}
	}
}
