// Part of the Entitas library's replacement, written from the game's callers: the Entitas Pool, PoolExtension and PoolMetaData (entity and group bookkeeping of one pool).
using System;
using System.Collections.Generic;

namespace Entitas {

    /// <summary>
    /// Creates and destroys the entities of one pool and keeps one group per distinct matcher up to
    /// date. Entity objects are not reused, so references kept across frames never see a new entity.
    /// </summary>
    public partial class Pool {

        public int totalComponents { get { return _totalComponents; } }
        public int count { get { return _entities.Count; } }
        public PoolMetaData metaData { get { return _metaData; } }

        readonly int _totalComponents;
        readonly PoolMetaData _metaData;
        readonly Stack<IComponent>[] _componentPools;
        readonly HashSet<Entity> _entities = new HashSet<Entity>();
        readonly HashSet<Entity> _retainedEntities = new HashSet<Entity>();
        readonly Dictionary<IMatcher, Group> _groups = new Dictionary<IMatcher, Group>();
        readonly List<Group>[] _groupsForIndex;
        Entity[] _entitiesCache;
        int _creationIndex;

        readonly Entity.EntityChanged _cachedComponentAddedOrRemoved;
        readonly Entity.ComponentReplaced _cachedComponentReplaced;
        readonly Entity.EntityReleased _cachedEntityReleased;

        public Pool(int totalComponents, int startCreationIndex, PoolMetaData metaData) {
            _totalComponents = totalComponents;
            _creationIndex = startCreationIndex;
            _metaData = metaData;
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<Group>[totalComponents];
            _cachedComponentAddedOrRemoved = updateGroupsComponentAddedOrRemoved;
            _cachedComponentReplaced = updateGroupsComponentReplaced;
            _cachedEntityReleased = onEntityReleased;
        }

        public Entity CreateEntity() {
            var entity = new Entity(_totalComponents, _componentPools, _metaData);
            entity._creationIndex = _creationIndex++;
            entity.Retain(this);
            _entities.Add(entity);
            _entitiesCache = null;
            entity.OnComponentAdded += _cachedComponentAddedOrRemoved;
            entity.OnComponentRemoved += _cachedComponentAddedOrRemoved;
            entity.OnComponentReplaced += _cachedComponentReplaced;
            entity.OnEntityReleased += _cachedEntityReleased;
            return entity;
        }

        /// <summary>Removes every component (groups see each removal) and releases the pool's hold.</summary>
        public void DestroyEntity(Entity entity) {
            if (!_entities.Remove(entity)) {
                throw new PoolDoesNotContainEntityException("'" + this + "' cannot destroy " + entity + "!",
                    "Did you call pool.DestroyEntity() on a wrong pool?");
            }
            _entitiesCache = null;
            entity.destroy();
            _retainedEntities.Add(entity);
            entity.Release(this);
        }

        /// <summary>
        /// Destroys every entity. Entities still held by another owner (a view link, a collector)
        /// are forgotten rather than reported, so a new game can start on this pool.
        /// </summary>
        public void DestroyAllEntities() {
            foreach (var entity in GetEntities()) {
                DestroyEntity(entity);
            }
            _entities.Clear();
            _retainedEntities.Clear();
        }

        public bool HasEntity(Entity entity) {
            return _entities.Contains(entity);
        }

        public Entity[] GetEntities() {
            if (_entitiesCache == null) {
                _entitiesCache = new Entity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        /// <summary>Equal matchers share one group; a new group starts with every matching entity.</summary>
        public Group GetGroup(IMatcher matcher) {
            Group group;
            if (!_groups.TryGetValue(matcher, out group)) {
                group = new Group(matcher);
                foreach (var entity in GetEntities()) {
                    group.HandleEntitySilently(entity);
                }
                _groups.Add(matcher, group);
                foreach (var index in matcher.indices) {
                    if (_groupsForIndex[index] == null) {
                        _groupsForIndex[index] = new List<Group>();
                    }
                    _groupsForIndex[index].Add(group);
                }
            }
            return group;
        }

        /// <summary>Drops every group and its listeners; later GetGroup calls build new groups.</summary>
        public void ClearGroups() {
            foreach (var group in _groups.Values) {
                group.RemoveAllEventHandlers();
            }
            _groups.Clear();
            for (int i = 0; i < _groupsForIndex.Length; i++) {
                _groupsForIndex[i] = null;
            }
        }

        public void ClearComponentPools() {
            foreach (var componentPool in _componentPools) {
                if (componentPool != null) {
                    componentPool.Clear();
                }
            }
        }

        public void Reset() {
            DestroyAllEntities();
        }

        public override string ToString() {
            return _metaData.poolName;
        }

        void updateGroupsComponentAddedOrRemoved(Entity entity, int index, IComponent component) {
            var groups = _groupsForIndex[index];
            if (groups == null) {
                return;
            }
            // Every group is updated before any listener runs, so listeners see a consistent pool.
            var n = groups.Count;
            var events = new Group.GroupChanged[n];
            for (int i = 0; i < n; i++) {
                events[i] = groups[i].HandleEntity(entity);
            }
            for (int i = 0; i < n; i++) {
                if (events[i] != null) {
                    events[i](groups[i], entity, index, component);
                }
            }
        }

        void updateGroupsComponentReplaced(Entity entity, int index, IComponent previousComponent, IComponent newComponent) {
            var groups = _groupsForIndex[index];
            if (groups == null) {
                return;
            }
            var n = groups.Count;
            for (int i = 0; i < n; i++) {
                groups[i].UpdateEntity(entity, index, previousComponent, newComponent);
            }
        }

        void onEntityReleased(Entity entity) {
            _retainedEntities.Remove(entity);
            entity.removeAllOnEntityReleasedHandlers();
        }
    }

    public static class PoolExtension {

        public static Entity[] GetEntities(this Pool pool, IMatcher matcher) {
            return pool.GetGroup(matcher).GetEntities();
        }

        /// <summary>Same as CreateSystem(pool, system, Pools.sharedInstance).</summary>
        public static ISystem CreateSystem(this Pool pool, ISystem system) {
            return CreateSystem(pool, system, Pools.sharedInstance);
        }

        /// <summary>
        /// Hands the pool to ISetPool and the pools to ISetPools systems, then wraps a reactive
        /// system in a ReactiveSystem that observes this pool.
        /// </summary>
        public static ISystem CreateSystem(this Pool pool, ISystem system, Pools pools) {
            var setPool = system as ISetPool;
            if (setPool != null) {
                setPool.SetPool(pool);
            }
            var setPools = system as ISetPools;
            if (setPools != null) {
                setPools.SetPools(pools);
            }
            var reactiveSystem = system as IReactiveSystem;
            if (reactiveSystem != null) {
                return new ReactiveSystem(pool, reactiveSystem);
            }
            var multiReactiveSystem = system as IMultiReactiveSystem;
            if (multiReactiveSystem != null) {
                return new ReactiveSystem(pool, multiReactiveSystem);
            }
            var collectorSystem = system as IEntityCollectorSystem;
            if (collectorSystem != null) {
                return new ReactiveSystem(collectorSystem);
            }
            return system;
        }
    }

    public class PoolMetaData {

        public readonly string poolName;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public PoolMetaData(string poolName, string[] componentNames, Type[] componentTypes) {
            this.poolName = poolName;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }
    }
}
