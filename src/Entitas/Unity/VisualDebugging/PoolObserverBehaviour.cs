/*
 * Keeps a scene object in step with a PoolObserver. On each Update, edit mode included, it renames
 * the observer's entities container to the observer's text.
 */
using UnityEngine;

namespace Entitas.Unity.VisualDebugging
{
    [ExecuteInEditMode]
    public class PoolObserverBehaviour : MonoBehaviour
    {
        PoolObserver _poolObserver;

        public PoolObserver poolObserver { get { return _poolObserver; } }

        public void Init(PoolObserver poolObserver)
        {
            _poolObserver = poolObserver;
            Update();
        }

        void Update()
        {
            // If no observer has been set, or Init was given null, the object destroys itself.
            if (_poolObserver == null)
            {
                gameObject.DestroyGameObject();
            }
            else if (_poolObserver.entitiesContainer != null)
            {
                _poolObserver.entitiesContainer.name = _poolObserver.ToString();
            }
        }

        void OnDestroy()
        {
            // Destroying this object also deactivates its observer.
            if (_poolObserver != null)
                _poolObserver.Deactivate();
        }
    }
}
