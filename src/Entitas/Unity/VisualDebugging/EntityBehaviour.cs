/*
 * Ties a scene object to one entity. Init subscribes to the entity's release event, which destroys
 * the object. Each Update, edit mode included, renames the object to the entity's current ToString
 * text. OnDestroy unsubscribes the handler.
 */
using UnityEngine;

namespace Entitas.Unity.VisualDebugging
{
    [ExecuteInEditMode]
    public class EntityBehaviour : MonoBehaviour
    {
        private Pool _pool;
        private Entity _entity;
        private string _cachedName;

        public Pool pool { get { return _pool; } }
        public Entity entity { get { return _entity; } }

        public void Init(Pool pool, Entity entity)
        {
            _pool = pool;
            _entity = entity;
            _entity.OnEntityReleased += onEntityReleased;

            // Runs Update once so the object is named at once, before the first frame.
            Update();
        }

        void onEntityReleased(Entity e)
        {
            gameObject.DestroyGameObject();
        }

        void Update()
        {
            if (_entity != null && _cachedName != _entity.ToString())
                name = _cachedName = _entity.ToString();
        }

        void OnDestroy()
        {
            if (_entity != null)
                _entity.OnEntityReleased -= onEntityReleased;
        }
    }
}
