// Part of the Entitas library's replacement, written from the game's callers: the Entitas Group and EntityCollector (the live set of entities matching a matcher).
using System.Collections.Generic;

namespace Entitas {

    /// <summary>
    /// Holds the pool's entities that match one matcher. The pool keeps it up to date; a replaced
    /// component of a member fires OnEntityRemoved, OnEntityAdded, then OnEntityUpdated.
    /// </summary>
    public class Group {

        public delegate void GroupChanged(Group group, Entity entity, int index, IComponent component);
        public delegate void GroupUpdated(Group group, Entity entity, int index, IComponent previousComponent, IComponent newComponent);

        public event GroupChanged OnEntityAdded;
        public event GroupChanged OnEntityRemoved;
        public event GroupUpdated OnEntityUpdated;

        public int count { get { return _entities.Count; } }
        public IMatcher matcher { get { return _matcher; } }

        readonly IMatcher _matcher;
        readonly HashSet<Entity> _entities = new HashSet<Entity>();
        Entity[] _entitiesCache;

        public Group(IMatcher matcher) {
            _matcher = matcher;
        }

        /// <summary>Adds or removes the entity without raising events (used when the group is built).</summary>
        public void HandleEntitySilently(Entity entity) {
            if (_matcher.Matches(entity)) {
                addEntity(entity);
            } else {
                removeEntity(entity);
            }
        }

        /// <summary>
        /// Updates membership after a component was added or removed and returns the event to raise,
        /// or null when membership did not change. The pool raises it once every group is updated.
        /// </summary>
        public GroupChanged HandleEntity(Entity entity) {
            if (_matcher.Matches(entity)) {
                return addEntity(entity) ? OnEntityAdded : null;
            }
            return removeEntity(entity) ? OnEntityRemoved : null;
        }

        public void UpdateEntity(Entity entity, int index, IComponent previousComponent, IComponent newComponent) {
            if (_entities.Contains(entity)) {
                if (OnEntityRemoved != null) {
                    OnEntityRemoved(this, entity, index, previousComponent);
                }
                if (OnEntityAdded != null) {
                    OnEntityAdded(this, entity, index, newComponent);
                }
                if (OnEntityUpdated != null) {
                    OnEntityUpdated(this, entity, index, previousComponent, newComponent);
                }
            }
        }

        public void RemoveAllEventHandlers() {
            OnEntityAdded = null;
            OnEntityRemoved = null;
            OnEntityUpdated = null;
        }

        public bool ContainsEntity(Entity entity) {
            return _entities.Contains(entity);
        }

        /// <summary>A snapshot: later membership changes do not alter the returned array.</summary>
        public Entity[] GetEntities() {
            if (_entitiesCache == null) {
                _entitiesCache = new Entity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        /// <summary>The only member, or null when empty; more than one throws.</summary>
        public Entity GetSingleEntity() {
            var c = _entities.Count;
            if (c == 1) {
                return GetEntities()[0];
            }
            if (c == 0) {
                return null;
            }
            throw new GroupSingleEntityException(this);
        }

        public override string ToString() {
            return "Group(" + _matcher + ")";
        }

        bool addEntity(Entity entity) {
            if (_entities.Add(entity)) {
                _entitiesCache = null;
                return true;
            }
            return false;
        }

        bool removeEntity(Entity entity) {
            if (_entities.Remove(entity)) {
                _entitiesCache = null;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Collects, as a set, the entities that enter (or leave) its groups while it is active, and
    /// retains them until ClearCollectedEntities.
    /// </summary>
    public class EntityCollector {

        public HashSet<Entity> collectedEntities { get { return _collectedEntities; } }

        readonly HashSet<Entity> _collectedEntities = new HashSet<Entity>();
        readonly Group[] _groups;
        readonly GroupEventType[] _eventTypes;
        readonly Group.GroupChanged _addEntityCache;

        public EntityCollector(Group[] groups, GroupEventType[] eventTypes) {
            _groups = groups;
            _eventTypes = eventTypes;
            _addEntityCache = addEntity;
            Activate();
        }

        public void Activate() {
            for (int i = 0; i < _groups.Length; i++) {
                var group = _groups[i];
                var eventType = _eventTypes[i];
                group.OnEntityAdded -= _addEntityCache;
                group.OnEntityRemoved -= _addEntityCache;
                if (eventType != GroupEventType.OnEntityRemoved) {
                    group.OnEntityAdded += _addEntityCache;
                }
                if (eventType != GroupEventType.OnEntityAdded) {
                    group.OnEntityRemoved += _addEntityCache;
                }
            }
        }

        public void Deactivate() {
            for (int i = 0; i < _groups.Length; i++) {
                _groups[i].OnEntityAdded -= _addEntityCache;
                _groups[i].OnEntityRemoved -= _addEntityCache;
            }
            ClearCollectedEntities();
        }

        public void ClearCollectedEntities() {
            foreach (var entity in _collectedEntities) {
                entity.Release(this);
            }
            _collectedEntities.Clear();
        }

        void addEntity(Group group, Entity entity, int index, IComponent component) {
            if (_collectedEntities.Add(entity)) {
                entity.Retain(this);
            }
        }
    }
}
