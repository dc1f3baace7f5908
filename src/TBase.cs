/*
 * Base behaviour that fetches its Transform once and caches it, fetching again if the cache is
 * null.
 */
using UnityEngine;

public class TBase : MonoBehaviour
{
    private Transform _T;
    
    public Transform T
    {
        get
        {
            if (_T == null)
            {
                _T = gameObject.GetComponent<Transform>();
            }
            return _T;
        }
    }
    
    
}
