// Part of the Entitas library's replacement, written from the game's callers: the Entitas Systems and ReactiveSystem (running systems by phase, reacting to collected entities).
using System.Collections.Generic;

namespace Entitas {

    /// <summary>
    /// Runs its systems in the order they were added. A ReactiveSystem's wrapped system still has
    /// its Initialize, Cleanup and TearDown run.
    /// </summary>
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem {

        protected readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        protected readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        protected readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        protected readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        public virtual Systems Add(ISystem system) {
            var reactiveSystem = system as ReactiveSystem;
            var inner = reactiveSystem != null ? (ISystem)reactiveSystem.subsystem : system;

            var initializeSystem = inner as IInitializeSystem;
            if (initializeSystem != null) {
                _initializeSystems.Add(initializeSystem);
            }
            var executeSystem = system as IExecuteSystem;
            if (executeSystem != null) {
                _executeSystems.Add(executeSystem);
            }
            var cleanupSystem = inner as ICleanupSystem;
            if (cleanupSystem != null) {
                _cleanupSystems.Add(cleanupSystem);
            }
            var tearDownSystem = inner as ITearDownSystem;
            if (tearDownSystem != null) {
                _tearDownSystems.Add(tearDownSystem);
            }
            return this;
        }

        public virtual void Initialize() {
            foreach (var system in _initializeSystems) {
                system.Initialize();
            }
        }

        public virtual void Execute() {
            foreach (var system in _executeSystems) {
                system.Execute();
            }
        }

        public virtual void Cleanup() {
            foreach (var system in _cleanupSystems) {
                system.Cleanup();
            }
        }

        public virtual void TearDown() {
            foreach (var system in _tearDownSystems) {
                system.TearDown();
            }
        }

        public void ClearReactiveSystems() {
            foreach (var system in _executeSystems) {
                var reactiveSystem = system as ReactiveSystem;
                if (reactiveSystem != null) {
                    reactiveSystem.Clear();
                }
                var nested = system as Systems;
                if (nested != null) {
                    nested.ClearReactiveSystems();
                }
            }
        }
    }

    /// <summary>
    /// Collects from its creation on the entities its triggers report. Execute hands them (filtered
    /// by ensure/exclude components) to the wrapped system, clearing the collection first, so
    /// changes the system makes during its own Execute are collected for the next frame.
    /// </summary>
    public class ReactiveSystem : IExecuteSystem {

        public IReactiveExecuteSystem subsystem { get { return _subsystem; } }

        readonly IReactiveExecuteSystem _subsystem;
        readonly EntityCollector _collector;
        readonly IMatcher _ensureComponents;
        readonly IMatcher _excludeComponents;
        readonly List<Entity> _buffer = new List<Entity>();

        public ReactiveSystem(Pool pool, IReactiveSystem subSystem) :
            this(subSystem, createEntityCollector(pool, new[] { subSystem.trigger })) {
        }

        public ReactiveSystem(Pool pool, IMultiReactiveSystem subSystem) :
            this(subSystem, createEntityCollector(pool, subSystem.triggers)) {
        }

        public ReactiveSystem(IEntityCollectorSystem subSystem) : this(subSystem, subSystem.entityCollector) {
        }

        ReactiveSystem(IReactiveExecuteSystem subSystem, EntityCollector collector) {
            _subsystem = subSystem;
            var ensure = subSystem as IEnsureComponents;
            if (ensure != null) {
                _ensureComponents = ensure.ensureComponents;
            }
            var exclude = subSystem as IExcludeComponents;
            if (exclude != null) {
                _excludeComponents = exclude.excludeComponents;
            }
            _collector = collector;
        }

        static EntityCollector createEntityCollector(Pool pool, TriggerOnEvent[] triggers) {
            var groups = new Group[triggers.Length];
            var eventTypes = new GroupEventType[triggers.Length];
            for (int i = 0; i < triggers.Length; i++) {
                groups[i] = pool.GetGroup(triggers[i].trigger);
                eventTypes[i] = triggers[i].eventType;
            }
            return new EntityCollector(groups, eventTypes);
        }

        public void Activate() {
            _collector.Activate();
        }

        public void Deactivate() {
            _collector.Deactivate();
        }

        public void Clear() {
            _collector.ClearCollectedEntities();
        }

        public void Execute() {
            if (_collector.collectedEntities.Count == 0) {
                return;
            }
            foreach (var entity in _collector.collectedEntities) {
                if ((_ensureComponents == null || _ensureComponents.Matches(entity))
                    && (_excludeComponents == null || !_excludeComponents.Matches(entity))) {
                    _buffer.Add(entity.Retain(this));
                }
            }
            _collector.ClearCollectedEntities();
            if (_buffer.Count != 0) {
                // The finally block releases and empties the buffer even when the wrapped Execute
                // throws, while Entitas's ReactiveSystem does this only after a normal return and
                // so leaves the buffer filled and retained after an exception.
                try {
                    _subsystem.Execute(_buffer);
                } finally {
                    foreach (var entity in _buffer) {
                        entity.Release(this);
                    }
                    _buffer.Clear();
                }
            }
        }

        public override string ToString() {
            return "ReactiveSystem(" + _subsystem + ")";
        }
    }
}
